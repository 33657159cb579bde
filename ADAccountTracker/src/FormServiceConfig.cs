/*
 * Shows the state of the service named by Config.AccountTrackingMonitor.ServiceName in a small
 * borderless form and lets the user start, stop or restart it. UpdateServiceInfo reads the state
 * through ServiceService.GetStatus and turns it into label text, colors and which buttons are
 * enabled. The Start and Stop handlers ask ServiceManager to change the service, then run
 * bgwStatus, which waits on a worker thread; when it finishes, the display is refreshed. The
 * constructor and Dispose keep FormCounter raised and lowered in pairs. label2 is painted as a
 * rounded frame around label1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ADAccountTracker.Core;
using BELLARIADesktopControlsLib;
using GeneralLib;
using GeneralLib.Install;


namespace ADAccountTracker
{
    public partial class FormServiceConfig : FormBase
    {
        public FormServiceConfig()
        {
            // Matched by FormCounter.Decrement in Dispose when disposing is true.
            FormCounter.Increment();
            InitializeComponent();
            label2.TextAlign = ContentAlignment.MiddleCenter;
            // Runs after InitializeComponent because it sets properties on the labels and buttons
            // created there.
            UpdateServiceInfo();
        }

        #region Protected Methods
        /// <summary>
        /// Builds a closed path of four straight edges joined by 90-degree arcs in 10-pixel boxes.
        /// For a width of 137, the top edge runs from x 0 to 132, and the first arc sits in the box
        /// starting at x 122 and turns from the top edge to the right edge.
        /// </summary>
        private void label2_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var gp = new System.Drawing.Drawing2D.GraphicsPath())
            {

                gp.AddLine(new Point(0, 0), new Point(label2.Width - 5, 0));
                gp.AddArc(label2.Width - 15, 0, 10, 10, 270, 90);
                gp.AddLine(new Point(label2.Width - 5, 10), new Point(label2.Width - 5, label2.Height - 5));
                gp.AddArc(label2.Width - 15, label2.Height - 15, 10, 10, 0, 90);
                gp.AddLine(new Point(label2.Width - 5, label2.Height - 5), new Point(5, label2.Height - 5));
                gp.AddArc(0, label2.Height - 15, 10, 10, 90, 90);
                gp.AddLine(new Point(5, label2.Height - 5), new Point(5, 10));
                gp.AddArc(0, 0, 10, 10, 180, 90);

                using (var pen = new Pen(Color.FromArgb(71, 71, 71)))
                {
                    pen.Width = 4;
                    e.Graphics.DrawPath(pen, gp);
                }

                using (var brush = new SolidBrush(Color.FromArgb(243, 243, 243)))
                {
                    // Filling after the outline paints over the inner part of the 4-pixel stroke,
                    // so only its outer part shows around the light fill.
                    e.Graphics.FillPath(brush, gp);
                }
            }
        }

        /// <summary>
        /// btnStop is enabled only when the last refresh saw the service Running, so the stop step
        /// is skipped when the service is not running. If the stop call starts bgwStatus, the start
        /// call's 2000 ms run is skipped because the worker is still busy.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            if (btnStop.Enabled)
                btnStop_Click(null, null);

            btnStart_Click(null, null);
        }

        /// <summary>
        /// Queries the service twice. The second query can override the first query's result with
        /// the Uninstalled or Error display.
        /// </summary>
        private void UpdateServiceInfo()
        {
            try
            {
                var service = new ServiceService(Config.AccountTrackingMonitor.ServiceName);
                string status;
                var state = service.GetStatus(out status);

                try
                {
                    // Button states change only for Running and Stopped. Other states keep the
                    // buttons as they were, for example all disabled right after a click.
                    if (state == ServiceState.Running)
                    {
                        btnRestart.Enabled = true;
                        btnStop.Enabled = true;
                        btnStart.Enabled = false;
                    }

                    if (state == ServiceState.Stopped)
                    {
                        btnStop.Enabled = false;
                        btnStart.Enabled = true;
                        btnRestart.Enabled = false;

                        label1.Text = Config.SERVICE_STOPPED;
                        label1.BackColor = Config.SERVICE_STOPPED_COLOR;
                        label2.BackColor = Config.SERVICE_STOPPED_COLOR;
                    }
                    else if (state == ServiceState.Running)
                    {
                        label1.Text = Config.SERVICE_RUNNING;
                        label1.BackColor = Config.SERVICE_RUNNING_COLOR;
                        label2.BackColor = Config.SERVICE_RUNNING_COLOR;
                    }
                    else if (state == ServiceState.Paused)
                    {
                        label1.Text = Config.SERVICE_STOPPED;
                        label1.BackColor = Config.SERVICE_STOPPED_COLOR;
                        label2.BackColor = Config.SERVICE_STOPPED_COLOR;
                    }
                    else if (state == ServiceState.StartPending)
                    {
                        label1.Text = Config.SERVICE_STARTING;
                        label1.BackColor = Config.SERVICE_STARTING_COLOR;
                        label2.BackColor = Config.SERVICE_STARTING_COLOR;
                    }
                    else if (state == ServiceState.StopPending)
                    {
                        label1.Text = Config.SERVICE_STOPPING;
                        label1.BackColor = Config.SERVICE_STOPPING_COLOR;
                        label2.BackColor = Config.SERVICE_STOPPING_COLOR;
                    }
                    else if (state == ServiceState.ContinuePending)
                    {
                        label1.Text = Config.SERVICE_RUNNING;
                        label1.BackColor = Config.SERVICE_RUNNING_COLOR;
                        label2.BackColor = Config.SERVICE_RUNNING_COLOR;
                    }
                    else if (state == ServiceState.PausePending)
                    {
                        label1.Text = Config.SERVICE_STOPPING;
                        label1.BackColor = Config.SERVICE_STOPPING_COLOR;
                        label2.BackColor = Config.SERVICE_STOPPING_COLOR;
                    }
                    else label1.Text = "";
                }
                catch (Exception ex)
                {
                    // Only an InvalidOperationException wrapping a Win32Exception is inspected,
                    // and the code treats native code 1060 as not installed. Other native codes
                    // leave the display unchanged and are not logged.
                    if (ex is InvalidOperationException && ex.InnerException != null && ex.InnerException is System.ComponentModel.Win32Exception)
                    {
                        var wex = ex.InnerException as System.ComponentModel.Win32Exception;
                        if (wex.NativeErrorCode == 1060)
                        {
                            label2.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                            label1.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                            label1.Text = "Not Installed";
                            // Update forces an immediate repaint instead of waiting for the next
                            // paint message.
                            label1.Update();
                            label2.Update();
                            btnStop.Enabled = false;
                            btnStart.Enabled = false;
                            btnRestart.Enabled = false;
                        }
                    }
                    else
                        Log.LogError(ex, "Parent");
                }
            }
            catch
            {
            }

            // Any exception from this second query is swallowed, leaving the first pass's display
            // in place.
            try
            {
                var svc = new ServiceService(Config.AccountTrackingMonitor.ServiceName);
                string ret;
                var ss = svc.GetStatus(out ret);

                if (ss == ServiceState.Uninstalled)
                {
                    label2.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                    label1.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                    label1.Text = "Not Installed";
                    label1.Update();
                    label2.Update();
                    btnStop.Enabled = false;
                    btnStart.Enabled = false;
                    btnRestart.Enabled = false;
                }
                else if (ss == ServiceState.Error)
                {
                    // Error leaves btnStop as it was but allows Start and Restart so the user can
                    // retry.
                    label2.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                    label1.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
                    label1.Text = "Error";
                    label1.Update();
                    label2.Update();
                    btnStart.Enabled = true;
                    btnRestart.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disables all three buttons so nothing can be clicked twice. The refresh after the worker
        /// finishes enables them again.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            btnStop.Enabled = false;
            btnRestart.Enabled = false;

            ServiceManager.StartService(Config.AccountTrackingMonitor.ServiceName);
            // BackgroundWorker.RunWorkerAsync throws if the worker is already running, hence the
            // IsBusy check. The argument is the wait in milliseconds before the refresh.
            if (!bgwStatus.IsBusy)
                bgwStatus.RunWorkerAsync(2000);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            btnStop.Enabled = false;
            btnRestart.Enabled = false;

            // Passes 0, so the refresh follows right after the stop request.
            ServiceManager.StopService(Config.AccountTrackingMonitor.ServiceName);
            if (!bgwStatus.IsBusy)
                bgwStatus.RunWorkerAsync(0);
        }
        #endregion

        #region FormServiceConfig Background Worker

        /// <summary>
        /// Used as the wait in milliseconds only when the worker is started with no argument.
        /// </summary>
        private int e_TcpPort;

        private void bgwStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sleep runs on the worker thread, so the form stays responsive.
            // RunWorkerCompleted is then raised on the thread that started the worker, where
            // UpdateServiceInfo may touch controls.
            System.Threading.Thread.Sleep(e.Argument == null ? e_TcpPort : (int)e.Argument);
        }

        private void bgwStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateServiceInfo();
        }

        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FormCounter.Decrement();
                if (components != null) components.Dispose();
            }
            // Runs whether or not disposing is true, so the base class can release its own
            // resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// label1 is added to Controls before label2, so it is drawn above it. This lets label2's
        /// rounded frame show around label1, which sits inside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new PLabel();
            this.bgwStatus = new BackgroundWorker();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.btnRestart = new Button();
            this.label2 = new PLabel();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.FlatStyle = FlatStyle.Flat;
            this.label1.Location = new Point(14, 13);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(2);
            this.label1.Size = new Size(117, 73);
            this.label1.TabIndex = 0;
            this.label1.Text = "----";
            this.label1.BackColor = Config.SERVICE_NOTINSTALLED_COLOR;
            this.label1.ForeColor = Color.Black;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // bgwStatus
            //
            this.bgwStatus.DoWork += new DoWorkEventHandler(this.bgwStatus_DoWork);
            this.bgwStatus.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwStatus_RunWorkerCompleted);
            //
            // btnStart
            //
            this.btnStart.Location = new Point(13, 101);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(110, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            //
            // btnStop
            //
            this.btnStop.Anchor = AnchorStyles.Bottom;
            this.btnStop.Location = new Point(14, 130);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(110, 23);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            //
            // btnRestart
            //
            this.btnRestart.Anchor = AnchorStyles.Bottom;
            this.btnRestart.Location = new Point(14, 159);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new Size(110, 23);
            this.btnRestart.TabIndex = 3;
            this.btnRestart.Text = "Restart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new EventHandler(this.btnRestart_Click);
            //
            // label2
            //
            this.label2.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.label2.FlatStyle = FlatStyle.Flat;
            this.label2.Location = new Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(137, 94);
            this.label2.TabIndex = 4;
            this.label2.Paint += new PaintEventHandler(this.label2_Paint);

            //
            // FormServiceConfig
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(147, 189);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = AccountTrackingMonitor.srv_icon;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Service Status";

            this.Name = "FormServiceConfig";

            this.Padding = new Padding(5);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
