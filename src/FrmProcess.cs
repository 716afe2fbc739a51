using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp
{
    /// <summary>
    /// The modal "please wait" dialog shown while files are added. MainForm keeps one instance,
    /// shows it again for every batch and closes it from the worker thread that adds the last
    /// file; a closed modal dialog is only hidden, so it can be shown again.
    /// </summary>
    public class FrmProcess : Form
    {
        /// <summary>
        /// Builds the dialog: a label and a marquee progress bar, no caption buttons.
        /// </summary>
        public FrmProcess()
        {
            this.Text = "Adding files";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 80);

            Label label = new Label();
            label.Text = "Adding files, please wait...";
            label.AutoSize = true;
            label.Location = new Point(20, 16);
            ProgressBar bar = new ProgressBar();
            bar.Style = ProgressBarStyle.Marquee;
            bar.MarqueeAnimationSpeed = 30;
            bar.Location = new Point(20, 44);
            bar.Size = new Size(280, 18);
            this.Controls.Add(label);
            this.Controls.Add(bar);
        }

        /// <summary>
        /// Closes the dialog on the UI thread; MainForm calls this from a worker thread.
        /// </summary>
        public new void Close()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(base.Close));
            }
            else
            {
                base.Close();
            }
        }
    }
}
