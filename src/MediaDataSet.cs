using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;

namespace VideoConVerterApp
{
    /// <summary>
    /// Edits the metadata (title, artist, album, year, genre, comment and cover image) that the
    /// conversion writes into the selected row's output.
    /// </summary>
    public class MediaDataSet : Form
    {
        private TextBox _titleBox = new TextBox();
        private TextBox _artistBox = new TextBox();
        private TextBox _albumBox = new TextBox();
        private TextBox _yearBox = new TextBox();
        private TextBox _genreBox = new TextBox();
        private TextBox _commentBox = new TextBox();
        private PictureBox _coverBox = new PictureBox();
        private string _imagePath = "";

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public MediaDataSet()
        {
            this.Text = "Metadata";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(460, 270);

            string[] names = { "Title:", "Artist:", "Album:", "Year:", "Genre:", "Comment:" };
            TextBox[] boxes = { _titleBox, _artistBox, _albumBox, _yearBox, _genreBox, _commentBox };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label label = new Label();
                label.Text = names[i];
                label.AutoSize = true;
                label.Location = new Point(12, 15 + i * 30);
                boxes[i].Location = new Point(80, 12 + i * 30);
                boxes[i].Size = new Size(220, 20);
                this.Controls.Add(label);
                this.Controls.Add(boxes[i]);
            }
            _commentBox.Multiline = true;
            _commentBox.Height = 50;

            Label coverLabel = new Label();
            coverLabel.Text = "Cover:";
            coverLabel.AutoSize = true;
            coverLabel.Location = new Point(316, 15);
            _coverBox.Location = new Point(316, 36);
            _coverBox.Size = new Size(132, 132);
            _coverBox.BorderStyle = BorderStyle.FixedSingle;
            _coverBox.SizeMode = PictureBoxSizeMode.Zoom;
            Button browseBtn = new Button();
            browseBtn.Text = "Browse...";
            browseBtn.Location = new Point(316, 176);
            browseBtn.Size = new Size(64, 24);
            browseBtn.Click += BrowseBtn_Click;
            Button clearBtn = new Button();
            clearBtn.Text = "Clear";
            clearBtn.Location = new Point(384, 176);
            clearBtn.Size = new Size(64, 24);
            clearBtn.Click += (s, e) => SetCover("");

            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(292, 234);
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(373, 234);
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            this.Controls.AddRange(new Control[] { coverLabel, _coverBox, browseBtn, clearBtn, okBtn, cancelBtn });
        }

        /// <summary>
        /// Shows the selected row's metadata and, on OK, stores the edits in it (in every visible
        /// row when applyToAll is true) and marks the metadata as set. Cancel leaves the rows as
        /// they were.
        /// </summary>
        public void ShowDialog(List<PlayListItem> items, bool applyToAll)
        {
            PlayListItem current = items.Find(i => i.Selected);
            if (current == null)
            {
                return;
            }
            StructDLL.MetaData data = current.ItemConfigInfo.MetaDatInfo;
            _titleBox.Text = data.Title ?? "";
            _artistBox.Text = data.Artist ?? "";
            _albumBox.Text = data.Album ?? "";
            _yearBox.Text = data.Year ?? "";
            _genreBox.Text = data.Genre ?? "";
            _commentBox.Text = data.Comment ?? "";
            SetCover(data.ImagePath ?? "");
            _titleBox.Select();
            if (ShowDialog() != DialogResult.OK)
            {
                return;
            }
            data.Title = _titleBox.Text.Trim();
            data.Artist = _artistBox.Text.Trim();
            data.Album = _albumBox.Text.Trim();
            data.Year = _yearBox.Text.Trim();
            data.Genre = _genreBox.Text.Trim();
            data.Comment = _commentBox.Text.Trim();
            data.ImagePath = _imagePath;
            foreach (PlayListItem item in items)
            {
                if (item == current || (applyToAll && item.Visible))
                {
                    item.ItemConfigInfo.MetaDatInfo = data;
                    item.ItemConfigInfo.IsLoadMetaInfo = true;
                }
            }
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Image files (*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SetCover(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Sets the cover path ("" for none or a missing file) and its preview; an unreadable image
        /// gives a message and keeps the previous cover.
        /// </summary>
        private void SetCover(string path)
        {
            Image preview = null;
            if (!File.Exists(path))
            {
                path = "";
            }
            else
            {
                try
                {
                    using (Image image = Image.FromFile(path))
                    {
                        preview = new Bitmap(image);
                    }
                }
                catch (Exception)
                {
                    ShowMessage.MsgBox.Show("Information", "The image file cannot be read.",
                        ShowMessage.PicType.error, MessageBoxButtons.OK, false);
                    return;
                }
            }
            if (_coverBox.Image != null)
            {
                _coverBox.Image.Dispose();
            }
            _coverBox.Image = preview;
            _imagePath = path;
        }
    }
}
