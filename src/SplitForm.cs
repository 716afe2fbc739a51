using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;

namespace VideoConVerterApp
{
    /// <summary>
    /// Sets the split length (ConvertOption.m_SplitTime, seconds, 0 = no split) of the selected
    /// row or of every row. Hidden rows are split parents and are left alone.
    /// </summary>
    public class SplitForm : Form
    {
        private Label _fileLabel = new Label();
        private NumericUpDown _secondsBox = new NumericUpDown();
        private CheckBox _applyAllCheck = new CheckBox();

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public SplitForm()
        {
            this.Text = "Split";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 150);

            _fileLabel.Location = new Point(12, 12);
            _fileLabel.Size = new Size(336, 20);
            _fileLabel.AutoEllipsis = true;
            Label lengthLabel = new Label();
            lengthLabel.Text = "Split every (seconds, 0 = no split):";
            lengthLabel.AutoSize = true;
            lengthLabel.Location = new Point(12, 46);
            _secondsBox.Location = new Point(240, 43);
            _secondsBox.Size = new Size(108, 20);
            _secondsBox.Minimum = 0;
            _secondsBox.Maximum = 86400;
            _applyAllCheck.Text = "Apply to all";
            _applyAllCheck.AutoSize = true;
            _applyAllCheck.Location = new Point(12, 78);

            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(192, 112);
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(273, 112);
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            this.Controls.AddRange(new Control[] { _fileLabel, lengthLabel, _secondsBox, _applyAllCheck, okBtn, cancelBtn });
        }

        /// <summary>
        /// Shows the selected visible row's split length (the first visible row when none is
        /// selected) and, on OK, writes the new length to that row or to every visible row.
        /// </summary>
        public void ShowDialog(List<PlayListItem> items)
        {
            PlayListItem current = null;
            foreach (PlayListItem item in items)
            {
                if (item.Visible && (current == null || item.Selected))
                {
                    current = item;
                    if (item.Selected)
                    {
                        break;
                    }
                }
            }
            if (current == null)
            {
                return;
            }
            StructDLL.MediaItem media = current.ItemConfigInfo.MediaItemInfo;
            _fileLabel.Text = current.VideoOutName + "  (" + VideoPlay.FormatTime(media.MediaEndPos - media.MediaStartPos) + ")";
            _secondsBox.Value = Math.Max(_secondsBox.Minimum,
                Math.Min(_secondsBox.Maximum, current.ItemConfigInfo.ConvertOptionInfo.m_SplitTime));
            // Mono's box may keep the text of an edit that never reached Value: show the row's own length.
            _secondsBox.Text = _secondsBox.Value.ToString();
            _applyAllCheck.Checked = false;
            if (ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The shown text is read, as Mono's box drops the first edit typed after Value was set.
            decimal typed;
            int seconds = (int)(decimal.TryParse(_secondsBox.Text, out typed)
                ? Math.Max(_secondsBox.Minimum, Math.Min(_secondsBox.Maximum, typed)) : _secondsBox.Value);
            foreach (PlayListItem item in items)
            {
                if (item.Visible && (_applyAllCheck.Checked || item == current))
                {
                    StructDLL.ConvertOption option = item.ItemConfigInfo.ConvertOptionInfo;
                    option.m_SplitTime = seconds;
                    item.ItemConfigInfo.ConvertOptionInfo = option;
                }
            }
        }
    }
}
