/*
 * Dispatches an action picked on a directory object to the matching ADActionUtil call, passing the
 * current scope's management settings and the mail notification arguments for that action. It then
 * shows the resulting message in an information box titled with the object's DN.
 */
using System.Windows.Forms;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;
using Helper;

namespace IADAccountTracker
{
    /// <summary>Runs an action of the screens on one directory object through the helper, and shows what it says.</summary>
    public static class UIActions
    {
        public static void ManageObjPropertiesDoubleClk(ObjectType objType, string objDn, ADAction action)
        {
            var scopeMgmt = CurrentSettings.currentScopeMgmt;
            // Loaded for every action, though only the unlock and disable calls take them.
            var notifyArgs = MailContentSettings.Load(false, CurrentSettings._currentScope).GetNotifyArgs(action);
            // Actions the switch does not list leave this empty, so the box still appears, with no
            // text.
            string message = string.Empty;
            switch (action)
            {
                case ADAction.EditObject:
                    var template = new ADPropertiesTemplate();
                    ADActionUtil.LoadTemplateWithValues(objDn, scopeMgmt == null ? null : scopeMgmt.Scope, template, scopeMgmt);
                    // Editing only loads the object's values into a template, and the box shows
                    // the template's name.
                    message = template.Name;
                    break;
                case ADAction.AccountCtl:
                    ADActionUtil.Unlock(objDn, scopeMgmt, notifyArgs, out message);
                    break;
                case ADAction.ResetPassword:
                    ADActionUtil.SetRandomPassword(objDn, scopeMgmt, out message);
                    break;
                case ADAction.DisableUser:
                case ADAction.DisableComputer:
                    ADActionUtil.EnableDisableAcc(objDn, false, scopeMgmt, notifyArgs, out message);
                    break;
                case ADAction.DeleteObject:
                case ADAction.DeleteUser:
                case ADAction.DeleteComputer:
                    ADActionUtil.DeleteAccounts(objDn, false, false, scopeMgmt, out message);
                    break;
            }
            MessageBox.Show(message, objDn, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
