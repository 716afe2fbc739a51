/*
 * Shows a read-only, two-column list of facts about the main window's selected playlist row: file,
 * container, and, when present, video and audio. OnLoad rebuilds the list each time the dialog
 * opens, so mainForm must be set before it is shown. Video facts appear only when the media
 * reports a video stream. Audio facts come from the default audio stream, and only when its index
 * falls inside the stream array.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;

namespace VideoConVerterApp
{
    /// <summary>
    /// Shows the file and media facts of the main window's selected row.
    /// </summary>
    public class PropertForm : Form
    {
        /// <summary>
        /// The main window whose selected row is shown; set before ShowDialog.
        /// </summary>
        public MainForm mainForm;
        /// <summary>
        /// Two columns: the property name and its value as text.
        /// </summary>
        private ListView _factsView = new ListView();

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public PropertForm()
        {
            this.Text = "Properties";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 370);

            _factsView.View = View.Details;
            _factsView.FullRowSelect = true;
            _factsView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _factsView.Location = new Point(12, 12);
            _factsView.Size = new Size(396, 312);
            _factsView.Columns.Add("Property", 130);
            _factsView.Columns.Add("Value", 245);
            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(333, 336);
            this.AcceptButton = okBtn;
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog.
            this.CancelButton = okBtn;
            this.Controls.AddRange(new Control[] { _factsView, okBtn });
        }

        /// <summary>
        /// Fills the list from the selected row when the dialog opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _factsView.Items.Clear();
            // With no main window or no selected row, the list shows one explanatory row instead.
            PlayListItem item = mainForm == null ? null : mainForm.playListView.SelectedItem;
            if (item == null)
            {
                AddFact("File", "No file is selected.");
                return;
            }
            StructDLL.MediaItem media = item.ItemConfigInfo.MediaItemInfo;
            StructDLL.MediaInfo info = media.Info;
            AddFact("File name", Path.GetFileName(media.FileName));
            AddFact("Folder", Path.GetDirectoryName(media.FileName));
            AddFact("File size", FormatSize(info.m_FileSize));
            AddFact("Duration", VideoPlay.FormatTime(info.m_Duration));
            AddFact("Format", info.m_Format);
            AddFact("Bit rate", FormatBitRate(info.m_BitRate));
            // A nonzero m_bVideoStream is treated as "has video".
            if (info.m_bVideoStream != 0)
            {
                AddFact("Video codec", info.m_VideoCodec);
                AddFact("Resolution", info.m_Width + " x " + info.m_Height);
                AddFact("Frame rate", info.m_FrameRate.ToString("0.###") + " fps");
                AddFact("Video bit rate", FormatBitRate(info.m_VideoBitRate));
            }
            // The default stream index must fall within the array. For example, with two streams,
            // index 1 shows the second stream, and an index of -1 skips all audio facts.
            if (info.m_AudioStreamCount > 0 && info.m_AudioStreamInfo != null
                && info.m_defaultAudioStream >= 0 && info.m_defaultAudioStream < info.m_AudioStreamInfo.Length)
            {
                StructDLL.AudioStremInfo audio = info.m_AudioStreamInfo[info.m_defaultAudioStream];
                AddFact("Audio codec", audio.m_CodecName);
                AddFact("Sample rate", audio.m_SampleRate + " Hz");
                // Only 1 and 2 get a name; for example, 6 is shown as plain "6".
                AddFact("Channels", audio.m_Channels == 1 ? "1 (Mono)" : audio.m_Channels == 2 ? "2 (Stereo)" : audio.m_Channels + "");
                AddFact("Audio bit rate", FormatBitRate(audio.m_BitRate));
            }
        }

        private void AddFact(string name, string value)
        {
            // A null value is shown as an empty cell.
            _factsView.Items.Add(new ListViewItem(new string[] { name, value ?? "" }));
        }

        /// <summary>
        /// From 1,048,576 bytes upward the size is in MB: 1,572,864 gives "1.50 MB (1,572,864
        /// bytes)". Smaller sizes are in KB: 512 gives "0.50 KB (512 bytes)". The grouping
        /// separators follow the current culture.
        /// </summary>
        private static string FormatSize(long bytes)
        {
            if (bytes >= 1024 * 1024)
            {
                return (bytes / 1048576.0).ToString("0.00") + " MB (" + bytes.ToString("N0") + " bytes)";
            }
            return (bytes / 1024.0).ToString("0.00") + " KB (" + bytes.ToString("N0") + " bytes)";
        }

        /// <summary>
        /// Integer division truncates: 128,999 gives "128 kbps". Zero or a negative rate gives
        /// "Unknown".
        /// </summary>
        private static string FormatBitRate(int bitsPerSecond)
        {
            return bitsPerSecond > 0 ? (bitsPerSecond / 1000) + " kbps" : "Unknown";
        }
    }
}
