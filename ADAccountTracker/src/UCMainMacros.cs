/*
 * Shows a fixed table of macros and their meanings in a details list, and copies the chosen
 * macro's text to the clipboard. The constructor builds the layout panel first, then fills its
 * content panel with the list, a Copy button and a status label. A double-click on the list and
 * the button both call NotifyMacro, which reads the single selected row and reports the copy in
 * the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ADAccountTracker
{
	public class UCMainMacros : UserControl
	{
		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		/// <summary>
		/// Fills the single 100% cell of tableLayoutPanel1, so it resizes with the control.
		/// </summary>
		private Panel pnlContent;

		private ListView lvMacros;
		private Label lblStatus;

		/// <summary>
		/// The macros that notices and alert mails resolve: the alert's dates and day counts, and
		/// any attribute of the object by its name.
		/// </summary>
		internal static readonly string[,] Macros =
		{
			{ "[PasswordExpirationDate]", "Password expiration alerts: when the password expires" },
			{ "[DaysUntilPasswordExpiration]", "Password expiration alerts: the days until then" },
			{ "[AccountExpirationDate]", "Account expiration alerts: when the account expires" },
			{ "mail, sAMAccountName, displayName, ...", "Any attribute's name: that attribute of the object the mail is about" },
		};

		public UCMainMacros()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the pnlContent this fills.
			SetFormBaseToControls();
		}

		/// <summary>Copies the chosen macro, to be pasted into a subject or a body.</summary>
		public void NotifyMacro()
		{
			// With no row selected, the clipboard and the label stay as they were.
			if (lvMacros.SelectedItems.Count == 0)
				return;
			Clipboard.SetText(lvMacros.SelectedItems[0].Text);
			lblStatus.Text = lvMacros.SelectedItems[0].Text + " copied: paste it into a subject or a body.";
		}

		/// <summary>Puts the list of macros and its copy button on the page.</summary>
		public void SetFormBaseToControls()
		{
			// Clearing first keeps a repeat call from stacking a second list, button and label.
			pnlContent.Controls.Clear();
			lvMacros = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
			lvMacros.Columns.Add("Macro", 260);
			lvMacros.Columns.Add("Resolves to", 480);
			// GetLength(0) counts rows, four here; column 0 becomes the item text that NotifyMacro
			// copies.
			for (int i = 0; i < Macros.GetLength(0); i++)
				lvMacros.Items.Add(new ListViewItem(new[] { Macros[i, 0], Macros[i, 1] }));
			lvMacros.DoubleClick += (s, e) => NotifyMacro();
			var btnCopy = new Button { Text = "Copy", Dock = DockStyle.Bottom, Height = 30 };
			btnCopy.Click += (s, e) => NotifyMacro();
			lblStatus = new Label { Dock = DockStyle.Bottom, Height = 22 };
			// Controls added later dock first, so the label takes the very bottom, the button sits
			// above it, and the list fills the rest.
			pnlContent.Controls.Add(lvMacros);
			pnlContent.Controls.Add(btnCopy);
			pnlContent.Controls.Add(lblStatus);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tableLayoutPanel1 = new TableLayoutPanel();
			pnlContent = new Panel();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(pnlContent, 0, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new Size(800, 500);
			tableLayoutPanel1.TabIndex = 0;
			pnlContent.Dock = DockStyle.Fill;
			pnlContent.Location = new Point(3, 3);
			pnlContent.Name = "pnlContent";
			pnlContent.Size = new Size(794, 494);
			pnlContent.TabIndex = 0;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tableLayoutPanel1);
			Name = "UCMainMacros";
			Size = new Size(800, 500);
			tableLayoutPanel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
