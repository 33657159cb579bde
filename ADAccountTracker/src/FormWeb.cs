/*
 * Shows web content in a window: one constructor loads a URI, the other shows HTML returned by
 * GPO2Xml.GetReportHtml for a path. The title follows the loaded document, and Close or Escape
 * closes the window.
 */
namespace ADAccountTracker
{
  using ADAccountTracker.Properties;
  using BELLARIADesktopControlsLib;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Reflection;
  using System.Security.Permissions;
  using System.Windows.Forms;

  public class FormWeb : FormBase
  {
    private IContainer components = null;
    private WebBrowser wbContent;
    private Button ibcClose;

    public FormWeb(Uri uri)
    {
      this.InitializeComponent();
      this.wbContent.Url = uri;
    }

    public FormWeb(string gpoPath)
    {
      this.InitializeComponent();
      // The path is passed to this public static method, found by reflection, and its result is
      // cast to string.
      MethodInfo info = typeof(GPO2Xml).GetMethod("GetReportHtml", BindingFlags.Public | BindingFlags.Static);
      this.wbContent.DocumentText = (string)info.Invoke(null, new object[] { gpoPath });
    }

    private void wbContent_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      // Runs after each load, so the title follows the current document.
      this.Text = this.wbContent.Document.Title;
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      base.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.wbContent = new WebBrowser();
      this.ibcClose = new Button();
      base.SuspendLayout();
      this.wbContent.Dock = DockStyle.Fill;
      this.wbContent.Location = new Point(0, 0);
      this.wbContent.MinimumSize = new Size(20, 20);
      this.wbContent.Name = "wbContent";
      this.wbContent.Size = new Size(784, 533);
      this.wbContent.TabIndex = 0;
      this.wbContent.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.wbContent_DocumentCompleted);
      this.ibcClose.Dock = DockStyle.Bottom;
      this.ibcClose.Name = "ibcClose";
      this.ibcClose.Height = 29;
      this.ibcClose.TabIndex = 1;
      this.ibcClose.Text = "&Close";
      this.ibcClose.UseVisualStyleBackColor = true;
      this.ibcClose.DialogResult = DialogResult.Cancel;
      this.ibcClose.Enabled = true;
      this.ibcClose.Click += new EventHandler(this.btnClose_Click);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.ibcClose;
      this.ClientSize = new Size(784, 562);
      this.Controls.Add(this.wbContent);
      this.Controls.Add(this.ibcClose);
      this.Name = "FormWeb";
      this.StartPosition = FormStartPosition.CenterParent;
      base.ResumeLayout(false);
      base.PerformLayout();
    }
  }
}
