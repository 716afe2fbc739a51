/*
 * Builds a modal dialog that edits one PlayListItem's ConvertOption through a video group and an
 * audio group, each with four drop-down lists. The constructor copies the row's options and looks
 * up encoder names for the output extension in Encoders. FillCodecs and Fill then list the choices
 * and preselect the current values, appending an entry for any value that is not listed.
 * OkBtn_Click reads the selections of each enabled group back into a copy of the struct and
 * assigns that copy to the row. A null row leaves both groups and OK disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;

namespace VideoConVerterApp
{
    /// <summary>
    /// Edits the output settings (encoders, size, bit rates, frame rate, sample rate, channels) of
    /// one row. OK writes them back to the row and returns DialogResult.OK.
    /// </summary>
    public class SettingForm : Form
    {
        /// <summary>
        /// One entry of a settings list: its text and the one or two values it stands for.
        /// </summary>
        private class Choice
        {
            /// <summary>
            /// Text is what the combo box shows, through ToString. A holds the value, and B is used
            /// only by the size list, for the height; elsewhere it stays 0.
            /// </summary>
            public string Text;
            public int A;
            public int B;
            public Choice(string text, int a, int b = 0)
            {
                Text = text;
                A = a;
                B = b;
            }
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// The common ffmpeg encoders for each output extension: video encoders, then audio ones.
        /// </summary>
        private static readonly Dictionary<string, string[][]> Encoders = new Dictionary<string, string[][]>
        {
            { ".mp4", new[] { new[] { "libx264", "libx265", "mpeg4" }, new[] { "aac", "libmp3lame", "ac3" } } },
            { ".m4v", new[] { new[] { "libx264", "mpeg4" }, new[] { "aac" } } },
            { ".mov", new[] { new[] { "libx264", "mpeg4" }, new[] { "aac", "pcm_s16le" } } },
            { ".mkv", new[] { new[] { "libx264", "libx265", "mpeg4", "libvpx-vp9" }, new[] { "aac", "libmp3lame", "ac3", "libvorbis", "flac" } } },
            { ".avi", new[] { new[] { "mpeg4", "libxvid", "libx264", "msmpeg4v2" }, new[] { "libmp3lame", "ac3", "pcm_s16le" } } },
            { ".wmv", new[] { new[] { "wmv2", "wmv1", "msmpeg4v2" }, new[] { "wmav2", "wmav1" } } },
            { ".flv", new[] { new[] { "flv", "libx264" }, new[] { "libmp3lame", "aac" } } },
            { ".webm", new[] { new[] { "libvpx", "libvpx-vp9" }, new[] { "libvorbis", "libopus" } } },
            { ".mpg", new[] { new[] { "mpeg2video", "mpeg1video" }, new[] { "mp2", "ac3" } } },
            { ".3gp", new[] { new[] { "libx264", "h263" }, new[] { "aac" } } },
            { ".mp3", new[] { new string[0], new[] { "libmp3lame" } } },
            { ".wav", new[] { new string[0], new[] { "pcm_s16le", "pcm_s24le" } } },
            { ".wma", new[] { new string[0], new[] { "wmav2", "wmav1" } } },
            { ".m4a", new[] { new string[0], new[] { "aac", "alac" } } },
            { ".aac", new[] { new string[0], new[] { "aac" } } },
            { ".ogg", new[] { new string[0], new[] { "libvorbis", "libopus" } } },
            { ".flac", new[] { new string[0], new[] { "flac" } } },
        };

        /// <summary>
        /// Read again by OkBtn_Click. It is null when the dialog was built for no row, and in that
        /// case OK is disabled.
        /// </summary>
        private PlayListItem _item;
        private GroupBox _videoGroup = new GroupBox();
        private GroupBox _audioGroup = new GroupBox();
        private ComboBox _vcodecBox = new ComboBox();
        private ComboBox _sizeBox = new ComboBox();
        private ComboBox _videoBitrateBox = new ComboBox();
        private ComboBox _frameRateBox = new ComboBox();
        private ComboBox _acodecBox = new ComboBox();
        private ComboBox _audioBitrateBox = new ComboBox();
        private ComboBox _sampleRateBox = new ComboBox();
        private ComboBox _channelsBox = new ComboBox();

        /// <summary>
        /// Builds the dialog for the row's current options.
        /// </summary>
        public SettingForm(PlayListItem item)
        {
            _item = item;
            this.Text = "Settings";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(520, 230);

            _videoGroup.Text = "Video";
            _videoGroup.SetBounds(12, 40, 244, 140);
            _audioGroup.Text = "Audio";
            _audioGroup.SetBounds(264, 40, 244, 140);
            AddRow(_videoGroup, 0, "Encoder:", _vcodecBox);
            AddRow(_videoGroup, 1, "Size:", _sizeBox);
            AddRow(_videoGroup, 2, "Bit rate:", _videoBitrateBox);
            AddRow(_videoGroup, 3, "Frame rate:", _frameRateBox);
            AddRow(_audioGroup, 0, "Encoder:", _acodecBox);
            AddRow(_audioGroup, 1, "Bit rate:", _audioBitrateBox);
            AddRow(_audioGroup, 2, "Sample rate:", _sampleRateBox);
            AddRow(_audioGroup, 3, "Channels:", _channelsBox);

            Label formatLabel = new Label();
            formatLabel.AutoSize = true;
            formatLabel.Location = new Point(12, 14);
            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.Location = new Point(352, 194);
            okBtn.Click += OkBtn_Click;
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(433, 194);
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            this.Controls.AddRange(new Control[] { formatLabel, _videoGroup, _audioGroup, okBtn, cancelBtn });
            if (item == null)
            {
                // With no row there is nothing to show or save, so the groups stay empty and OK is
                // disabled.
                _videoGroup.Enabled = _audioGroup.Enabled = okBtn.Enabled = false;
                return;
            }

            // ConvertOption is a struct, so o is a copy. Nothing done to it reaches the row until
            // OkBtn_Click assigns a copy back.
            StructDLL.ConvertOption o = item.ItemConfigInfo.ConvertOptionInfo;
            // A null outfile becomes an empty string, which matches no key in Encoders. For an
            // outfile of ".MP4" the key is ".mp4", and the label reads "Output format: MP4
            // (name.mp4)", where name is VideoOutName.
            string ext = (o.outfile ?? "").ToLower();
            formatLabel.Text = "Output format: " + ext.TrimStart('.').ToUpper() + "  (" + item.VideoOutName + ext + ")";
            string[][] encoders;
            if (!Encoders.TryGetValue(ext, out encoders))
            {
                // An unlisted extension gets two empty lists, so each encoder box holds only the
                // row's own encoder, if the row has one.
                encoders = new[] { new string[0], new string[0] };
            }
            // Index 0 of each Encoders entry holds the video encoders and index 1 the audio ones.
            // Audio-only extensions such as .mp3 have an empty video list.
            FillCodecs(_vcodecBox, encoders[0], o.vcodec);
            FillCodecs(_acodecBox, encoders[1], o.acodec);
            // The size list is the only one that matches on both A and B. A row at 800 by 600
            // finds no entry, so Fill appends "800x600" and selects it.
            Fill(_sizeBox, new[] { new Choice("Original", 0, 0), new Choice("320x240", 320, 240), new Choice("640x480", 640, 480),
                new Choice("720x480", 720, 480), new Choice("1280x720", 1280, 720), new Choice("1920x1080", 1920, 1080) },
                o.width, o.height, new Choice(o.width + "x" + o.height, o.width, o.height));
            // Rates turns the value 0 into "Auto", which matches a row whose videoBitrate is 0. A
            // row at 1200 gets an extra "1200 kbps" entry at the end of the list.
            Fill(_videoBitrateBox, Rates("Auto", " kbps", 0, 512, 768, 1000, 1500, 2000, 3000, 5000), o.videoBitrate, 0,
                new Choice(o.videoBitrate + " kbps", o.videoBitrate));
            Fill(_frameRateBox, Rates("Original", " fps", 0, 15, 24, 25, 30, 50, 60), o.frameRate, 0,
                new Choice(o.frameRate + " fps", o.frameRate));
            Fill(_audioBitrateBox, Rates("Auto", " kbps", 0, 64, 96, 128, 192, 256, 320), o.audioBitrate, 0,
                new Choice(o.audioBitrate + " kbps", o.audioBitrate));
            Fill(_sampleRateBox, Rates("Original", " Hz", 0, 22050, 44100, 48000), o.sampleRate, 0,
                new Choice(o.sampleRate + " Hz", o.sampleRate));
            Fill(_channelsBox, new[] { new Choice("Original", 0), new Choice("1 (Mono)", 1), new Choice("2 (Stereo)", 2) },
                o.channels, 0, new Choice(o.channels + "", o.channels));
            // A group is enabled only when the row has an encoder for it, which is also the only
            // case where FillCodecs leaves an entry selected. OkBtn_Click depends on this to read
            // non-null selections.
            _videoGroup.Enabled = !string.IsNullOrEmpty(o.vcodec);
            _audioGroup.Enabled = !string.IsNullOrEmpty(o.acodec);
        }

        /// <summary>
        /// Writes the chosen values into the row, keeping its output extension and split length.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Starts from the row's current struct, so the values of a disabled group pass through
            // unchanged.
            StructDLL.ConvertOption o = _item.ItemConfigInfo.ConvertOptionInfo;
            if (_videoGroup.Enabled)
            {
                o.vcodec = (string)_vcodecBox.SelectedItem;
                // "Original" maps to 0 and 0, which the struct takes as the source's size.
                o.width = ((Choice)_sizeBox.SelectedItem).A;
                o.height = ((Choice)_sizeBox.SelectedItem).B;
                o.videoBitrate = ((Choice)_videoBitrateBox.SelectedItem).A;
                o.frameRate = ((Choice)_frameRateBox.SelectedItem).A;
                // The list position is stored next to the value. The seven listed rates take
                // indices 0 to 6, and an appended rate takes index 7.
                _item.ItemConfigInfo.FrameRateSected = _frameRateBox.SelectedIndex;
            }
            if (_audioGroup.Enabled)
            {
                o.acodec = (string)_acodecBox.SelectedItem;
                o.audioBitrate = ((Choice)_audioBitrateBox.SelectedItem).A;
                o.sampleRate = ((Choice)_sampleRateBox.SelectedItem).A;
                o.channels = ((Choice)_channelsBox.SelectedItem).A;
            }
            // Without this assignment, the edits made to the copy would be lost.
            _item.ItemConfigInfo.ConvertOptionInfo = o;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each row sits 28 pixels below the one before, with the label 3 pixels lower than its
        /// box: for row 2 the box is at y 80 and the label at y 83. DropDownList blocks typing, so
        /// every selection is one of the added items, which keeps the casts in OkBtn_Click valid.
        /// </summary>
        private static void AddRow(GroupBox group, int row, string text, ComboBox box)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(10, 27 + row * 28);
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Location = new Point(96, 24 + row * 28);
            box.Size = new Size(136, 21);
            group.Controls.Add(label);
            group.Controls.Add(box);
        }

        /// <summary>
        /// The entries for the values: 0 shows as none, the others with their unit.
        /// </summary>
        private static Choice[] Rates(string none, string unit, params int[] values)
        {
            Choice[] choices = new Choice[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Each value becomes a Choice whose B is 0, so Fill matches these lists on A
                // alone.
                choices[i] = values[i] == 0 ? new Choice(none, 0) : new Choice(values[i] + unit, values[i]);
            }
            return choices;
        }

        /// <summary>
        /// Fills the box and selects the entry with the values a and b, adding extra when none has.
        /// </summary>
        private static void Fill(ComboBox box, Choice[] choices, int a, int b, Choice extra)
        {
            // The listed choices are added before the search, so an appended extra always lands
            // last. If two choices have the same values, the first one wins.
            box.Items.AddRange(choices);
            foreach (Choice choice in choices)
            {
                if (choice.A == a && choice.B == b)
                {
                    box.SelectedItem = choice;
                    return;
                }
            }
            // Items.Add returns the index of the new entry, and that entry is selected at once.
            box.SelectedIndex = box.Items.Add(extra);
        }

        /// <summary>
        /// Fills an encoder box and selects the current encoder, adding it when it is not listed.
        /// </summary>
        private static void FillCodecs(ComboBox box, string[] codecs, string current)
        {
            box.Items.AddRange(codecs);
            // A current encoder missing from the list is inserted at the top rather than the end.
            // An empty encoder adds nothing.
            if (!string.IsNullOrEmpty(current) && !box.Items.Contains(current))
            {
                box.Items.Insert(0, current);
            }
            // Leaves the box with no selection when the row has no encoder.
            box.SelectedItem = string.IsNullOrEmpty(current) ? null : current;
        }
    }
}
