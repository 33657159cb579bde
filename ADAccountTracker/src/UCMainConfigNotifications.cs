/*
 * Edits a notice for each of four actions, held in one MailContentSettings loaded for the current
 * scope when the page loads. On a change of action, KeepShown copies the form into the entry for
 * the action that was shown, then the new one is shown. So several actions can be edited, and one
 * Save writes them all. The mail content editor saves on its own. After it returns OK, the
 * settings are reloaded, which drops edits made here and not saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;

namespace ADAccountTracker
{
    /// <summary>
    /// The Notifications page: for each action that can mail the object it changed, whether it
    /// does, the attribute that holds the address, and the subject and body (macros allowed).
    /// </summary>
    public class UCMainConfigNotifications : UserControl
    {
        private static readonly ADAction[] NoticeActions = { ADAction.AccountCtl, ADAction.ResetPassword, ADAction.DisableUser, ADAction.DisableComputer };

        private readonly ComboBox cmbAction = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox cbSend = new CheckBox { Text = "Send a notice" };
        private readonly TextBox txtAttribute = new TextBox();
        private readonly TextBox txtSubject = new TextBox();
        private readonly TextBox txtBody = new TextBox { Multiline = true, Height = 140, ScrollBars = ScrollBars.Vertical };
        private readonly Label lblStatus = new Label { AutoSize = true };
        private MailContentSettings settings;
        private ADAction? shown;

        public UCMainConfigNotifications()
        {
            var table = UCMainConfig.NewTable();
            UCMainConfig.AddRow(table, "Action:", cmbAction);
            UCMainConfig.AddRow(table, "", cbSend);
            UCMainConfig.AddRow(table, "Address attribute:", txtAttribute);
            UCMainConfig.AddRow(table, "Subject:", txtSubject);
            UCMainConfig.AddRow(table, "Body:", txtBody);
            var btnSave = UCMainConfig.AddRow(table, "", new Button { Text = "Save" });
            // AddRow returns the control it adds, so the button's Click can be hooked in the same
            // statement.
            UCMainConfig.AddRow(table, "", new Button { Text = "Edit the mail content..." }).Click += (s, e) => EditMailContent();
            UCMainConfig.AddRow(table, "", lblStatus);
            cmbAction.Items.AddRange(NoticeActions.Cast<object>().ToArray());
            cmbAction.SelectedIndexChanged += (s, e) => ShowNotice((ADAction)cmbAction.SelectedItem);
            btnSave.Click += (s, e) => Save();
            Controls.Add(table);
            Load += (s, e) =>
            {
                // Settings must load before the index is set. Setting it fires
                // SelectedIndexChanged, and ShowNotice returns early while settings is null.
                settings = MailContentSettings.Load(false, CurrentSettings._currentScope);
                // The first action is shown; shown is still null here, so no form values are kept
                // over it.
                cmbAction.SelectedIndex = 0;
            };
        }

        /// <summary>Keeps the edits of the notice shown (none before the first), then shows the action's notice.</summary>
        private void ShowNotice(ADAction action)
        {
            // A selection made before Load has set the settings does nothing.
            if (settings == null)
                return;
            if (shown != null)
                KeepShown();
            shown = action;
            var notice = settings.Notices[action];
            cbSend.Checked = notice.Send;
            txtAttribute.Text = notice.MailAttribute;
            txtSubject.Text = notice.Subject;
            txtBody.Text = notice.Body;
        }

        private void KeepShown()
        {
            // The entry is replaced, not merged. The attribute is trimmed; the subject and body
            // are kept as typed.
            settings.Notices[shown.Value] = new MailContent { Send = cbSend.Checked, MailAttribute = txtAttribute.Text.Trim(), Subject = txtSubject.Text, Body = txtBody.Text };
        }

        /// <summary>The mail content editor for the action shown; the notice it saves is shown again.</summary>
        private void EditMailContent()
        {
            using (var editor = new FormMailContent(GeneralLib.DesktopControls.ObjectType.User, shown.Value, false))
            {
                // After a cancel nothing is reloaded, and the form keeps its edits.
                if (editor.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            // Reloading picks up what the editor stored.
            settings = MailContentSettings.Load(false, CurrentSettings._currentScope);
            var action = shown.Value;
            // Clearing shown stops ShowNotice from copying the form's old text over the notice
            // just reloaded.
            shown = null;
            ShowNotice(action);
        }

        private void Save()
        {
            // An attribute is needed only when sending; with sending off, a blank attribute is
            // saved.
            if (cbSend.Checked && txtAttribute.Text.Trim() == "")
            {
                lblStatus.Text = "Fill in the attribute that holds the address.";
                return;
            }
            // The shown action's edits are copied in first, so they are saved with those kept
            // earlier.
            KeepShown();
            settings.Save(false, CurrentSettings._currentScope);
            lblStatus.Text = "Saved.";
        }
    }
}
