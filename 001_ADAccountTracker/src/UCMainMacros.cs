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

		public UCMainMacros()
		{
			InitializeComponent();
		}

		public void NotifyMacro()
		{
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
