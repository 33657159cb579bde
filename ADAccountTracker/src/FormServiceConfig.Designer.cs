using System.ComponentModel;
using System.Windows.Forms;
using BELLARIADesktopControlsLib;

namespace ADAccountTracker
{
    partial class FormServiceConfig
    {
        private PLabel label1;
        private PLabel label2;
        private Button btnStart;
        private Button btnStop;
        private Button btnRestart;
        private BackgroundWorker bgwStatus;
    }
}
