/*
 * Shows a small progress window for a long job, with a status label, a block progress bar, a
 * processing image and an optional STOP button. The caller builds it with the starting text and
 * whether STOP shows, then sets SetProgressMax to the step count. It then calls UpdateProgress
 * once per step and sets SetProgressText as the work changes. Each update pumps the message queue
 * with Application.DoEvents, so the window repaints and STOP can be clicked while the caller's
 * loop runs on the UI thread. Confirming STOP closes the form with DialogResult.Cancel, which the
 * caller can read to halt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BELLARIADesktopControlsLib;

namespace ADAccountTracker
{
    /// <summary>
    /// Progress form using BELLARIADesktopControlsLib.
    /// </summary>
    public class FormProgress : FormBase
    {
        // ---------------------------------------------------------------------
        // Dispose
        // ---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_components != null)
                        _components.Dispose();
                }
            }
            finally
            {
                // The finally block makes base disposal run even if disposing the container
                // throws.
                base.Dispose(disposing);
            }
        }

        // ---------------------------------------------------------------------
        // Fields
        // ---------------------------------------------------------------------
        private System.ComponentModel.IContainer _components = null;

        // ---------------------------------------------------------------------
        // InitializeComponent (Designer code)
        // ---------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.lblProcessing = new Label();
            this.btnStop = new Button();
            this.picProcessing = new PictureBox();

            this.SuspendLayout();

            // 
            // progressBar
            // 
            this.progressBar.Dock = DockStyle.Bottom;
            this.progressBar.Location = new Point(0, 110);
            this.progressBar.MarqueeAnimationSpeed = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(418, 23);
            this.progressBar.Style = ProgressBarStyle.Blocks;
            this.progressBar.TabIndex = 1;

            // 
            // lblProcessing
            // 
            this.lblProcessing.Dock = DockStyle.Fill;
            this.lblProcessing.Location = new Point(0, 0);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new Size(418, 110);
            this.lblProcessing.TabIndex = 3;
            this.lblProcessing.Text = "Progress labels will appear here...";
            this.lblProcessing.TextAlign = ContentAlignment.MiddleCenter;

            // 
            // btnStop
            // 
            this.btnStop.BackColor = Color.White;
            this.btnStop.Cursor = Cursors.Hand;
            this.btnStop.FlatAppearance.BorderColor = Color.White;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = FlatStyle.Flat;
            this.btnStop.Font = new Font("Arial Narrow", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnStop.ForeColor = Color.Black;
            this.btnStop.Location = new Point(365, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(48, 60);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "STOP";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);

            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = Color.White;
            this.picProcessing.InitialImage = null;
            this.picProcessing.Location = new Point(12, 28);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new Size(32, 32);
            this.picProcessing.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 0;
            this.picProcessing.TabStop = false;
            this.picProcessing.Image = Properties.Resources.ProcessingImage;

            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = false;
            this.BackColor = Color.White;
            this.ClientSize = new Size(418, 133);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblProcessing);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.Text = "Working...";

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // Controls
        private ProgressBar progressBar;
        private Label lblProcessing;
        private Button btnStop;
        private PictureBox picProcessing;

        // ---------------------------------------------------------------------
        // Constructor
        // ---------------------------------------------------------------------
        public FormProgress(string initialProgressText, bool showStop)
            : base()
        {
            // The style setup runs before InitializeComponent, so the designer values and the
            // defaults set below win for any property both touch.
            this.InitializeFormStyle(FormStyles.None);

            // InitializeComponent for designer-based controls
            this.InitializeComponent();

            // Default properties
            this.Text = "Northwind - Working...";
            // These limits keep the window between 100x50 and 800x200 pixels whatever the style or
            // designer code sets.
            this.MinimumSize = new Size(100, 50);
            this.MaximumSize = new Size(800, 200);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = this.ICON; // from FormBase

            // Set progress parameters
            this.ShowStop = showStop;
            // With a maximum of 1, a single UpdateProgress fills the bar. Callers set the real
            // step count afterwards: for 50 accounts, 50 calls reach full.
            this.SetProgressMax = 1;

            // Set progress text
            this.SetProgressText = initialProgressText;
        }

        // ---------------------------------------------------------------------
        // Properties
        // ---------------------------------------------------------------------

        /// <summary>
        /// Sets whether the STOP button is visible.
        /// </summary>
        public bool ShowStop
        {
            set
            {
                this.btnStop.Visible = value;
            }
        }

        /// <summary>
        /// Incrementally advances the progress bar.
        /// </summary>
        public void UpdateProgress()
        {
            // No advance once the maximum is reached
            if (this.progressBar.Value < this.progressBar.Maximum)
            {
                // Increment by 1
                this.progressBar.Value += 1;
            }

            // Force the UI to update the progress bar
            this.progressBar.Refresh();
            // Pumping messages here lets a STOP click reach btnStop_Click even though the caller
            // keeps the UI thread busy between steps.
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the maximum value of the progress bar.
        /// </summary>
        public int SetProgressMax
        {
            set
            {
                // ProgressBar rejects a negative maximum by throwing.
                this.progressBar.Maximum = value;
            }
        }

        /// <summary>
        /// Sets the label text.
        /// </summary>
        public string SetProgressText
        {
            set
            {
                this.lblProcessing.Text = value;
                // After changing labels, process messages so UI updates
                Application.DoEvents();
            }
        }

        // ---------------------------------------------------------------------
        // STOP Button Click
        // ---------------------------------------------------------------------
        private void btnStop_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(
                "Are you sure you want to halt the inactive account process?",
                "Northwind - Verify Process Halt",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );

            if (result == DialogResult.Yes)
            {
                // DialogResult.Cancel is the signal the caller checks once the form has closed.
                // Answering No leaves the form open.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
    }
}
