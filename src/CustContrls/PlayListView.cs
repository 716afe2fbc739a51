using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// The source list: PlayListItem rows stacked top to bottom in the order of Controls, with
    /// ElementLineSpacing between them and ElementColumnSpancing at both sides. Hidden rows (split
    /// parents) take no space. One row at a time is selected.
    /// </summary>
    public class PlayListView : Panel
    {
        /// <summary>
        /// The handler of MetaInfoClicks; sender is the row whose metadata button was clicked.
        /// </summary>
        public delegate void metaInfoClicks(object sender, EventArgs e);

        /// <summary>Raised when a row's metadata button is clicked; sender is the row.</summary>
        public event metaInfoClicks MetaInfoClicks;

        /// <summary>Raised when SelectedItem changes.</summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>Raised when a row's ItemConfigInfo.MediaItemInfo is set; sender is the row.</summary>
        public event EventHandler MediaInfoChanged;

        private static Image _thumbnailVideo;
        private static Image _thumbnailAudio;
        private PlayListItem _selectedItem;
        private int _lineSpacing = 1;
        private int _columnSpacing = 7;
        private bool _arranging;

        /// <summary>
        /// 实例化对象.
        /// </summary>
        public PlayListView()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        /// <summary>The picture shown for a video without a thumbnail.</summary>
        public static Image ListItemsThumbnailVideo
        {
            get { return _thumbnailVideo ?? (_thumbnailVideo = CreatePlaceholder("VIDEO", Color.FromArgb(70, 90, 120))); }
            set { _thumbnailVideo = value; }
        }

        /// <summary>The picture shown for an audio file.</summary>
        public static Image ListItemsThumbnailAudio
        {
            get { return _thumbnailAudio ?? (_thumbnailAudio = CreatePlaceholder("AUDIO", Color.FromArgb(90, 120, 70))); }
            set { _thumbnailAudio = value; }
        }

        public Image ListItemsAudioInfoImage { get; set; }
        public Image ListItemsAudioStreamBtnImage { get; set; }
        public Image ListItemsAudioStreamImage { get; set; }
        public Image ListItemsBackImage { get; set; }
        public Image ListItemsConvertStateFailedImage { get; set; }
        public Image ListItemsConvertStateSuccessImage { get; set; }
        public Image ListItemsConvertTypeMouseDownImage { get; set; }
        public Image ListItemsConvertTypeMouseOnImage { get; set; }
        public Image ListItemsDeleteBtnImage { get; set; }
        public Image ListItemsFileTimeImage { get; set; }
        public Image ListItemsMediaDataBtnImage { get; set; }
        public Image ListItemsMoveDownBtnImage { get; set; }
        public Image ListItemsMoveUpBtnImage { get; set; }
        public Image ListItemsOperationPanelBackImage { get; set; }
        public Image ListItemsOutNameImage { get; set; }
        public Image ListItemsProgressBackImage { get; set; }
        public Image ListItemsProgressForeImage { get; set; }
        public Image ListItemsStopBtnImage { get; set; }
        public Image ListItemsStopBtnImageB { get; set; }
        public Image ListItemsSubTitleImage { get; set; }
        public Image ListItemsViewSizeImage { get; set; }

        /// <summary>The margin left and right of the rows.</summary>
        public int ElementColumnSpancing
        {
            get { return _columnSpacing; }
            set { _columnSpacing = value; PerformLayout(); }
        }

        /// <summary>The gap above each row.</summary>
        public int ElementLineSpacing
        {
            get { return _lineSpacing; }
            set { _lineSpacing = value; PerformLayout(); }
        }

        /// <summary>Rows show their metadata button.</summary>
        public bool isShowMetaBtn
        {
            get { return true; }
        }

        /// <summary>The rows in display order (the order of Controls).</summary>
        public List<PlayListItem> ItemsList
        {
            get
            {
                List<PlayListItem> list = new List<PlayListItem>();
                foreach (Control c in Controls)
                {
                    PlayListItem item = c as PlayListItem;
                    if (item != null)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
        }

        /// <summary>The selected row, or null. Setting it raises SelectedItemChanged when it changes.</summary>
        public PlayListItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value)
                {
                    return;
                }
                if (_selectedItem != null)
                {
                    _selectedItem.SetSelected(false);
                }
                _selectedItem = value;
                foreach (PlayListItem item in ItemsList)
                {
                    item.SetSelected(item == value);
                }
                if (value != null)
                {
                    value.SetSelected(true);
                }
                if (SelectedItemChanged != null)
                {
                    SelectedItemChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Adds a row for a probed file at the end and selects it.
        /// </summary>
        public void AddItem(int converterTypeId, string fileName, StructDLL.MediaInfo info, string thumbnailPath)
        {
            PlayListItem item = new PlayListItem();
            StructDLL.MediaItem media = new StructDLL.MediaItem();
            media.Cbsize = Marshal.SizeOf(typeof(StructDLL.MediaItem));
            media.FileName = fileName;
            media.Info = info;
            media.MediaStartPos = 0;
            media.MediaEndPos = info.m_Duration;
            media.CropX = 0;
            media.CropY = 0;
            media.CropW = info.m_Width;
            media.CropH = info.m_Height;
            media.VideoDisable = info.m_bVideoStream == 0 ? 1 : 0;
            bool hasAudio = info.m_defaultAudioStream >= 0 && info.m_AudioStreamInfo != null &&
                info.m_defaultAudioStream < info.m_AudioStreamInfo.Length &&
                info.m_AudioStreamInfo[info.m_defaultAudioStream].m_bAudioStream != 0;
            media.AudioDisable = hasAudio ? 0 : 1;
            media.Volume = 1f;
            // The watermark starts half transparent (the edit dialog's slider start) with a usable
            // font, since the font dialog is opened from these values.
            StructDLL.WatermarkInfo water = media.WaterMarkInfo;
            water.transparency = 0x80;
            water.fontInfo = new StructDLL.TextInfo
            {
                fontName = "Arial",
                fontSize = 24,
                fontStyle = StructDLL.FontStyle.Regular,
                fontColor = 0xFFFFFFFF,
            };
            media.WaterMarkInfo = water;
            item.ItemConfigInfo.MediaItemInfo = media;
            item.VideoOutName = Path.GetFileNameWithoutExtension(fileName);
            if (!string.IsNullOrEmpty(thumbnailPath) && File.Exists(thumbnailPath))
            {
                item.ThumbnailImagePath = thumbnailPath;
            }
            item.ConverterTypeId = converterTypeId;
            AddItem(item, Controls.Count);
            SelectedItem = item;
        }

        /// <summary>
        /// Inserts a row at a position of ItemsList.
        /// </summary>
        public void AddItem(PlayListItem item, int index)
        {
            item.IsShowMetaBtn = isShowMetaBtn;
            SuspendLayout();
            Controls.Add(item);
            Controls.SetChildIndex(item, Math.Max(0, Math.Min(index, Controls.Count - 1)));
            ResumeLayout(true);
        }

        /// <summary>
        /// Removes a row, with its segment rows when it is a split parent. A removed segment leaves
        /// its parent's GroupSubItems, and a parent left without segments is shown again. A selected
        /// row passes the selection to a neighbour.
        /// </summary>
        public void DeleteItem(PlayListItem item)
        {
            if (item == null)
            {
                return;
            }
            int index = ItemsList.IndexOf(item);
            List<PlayListItem> removed = new List<PlayListItem>(item.GroupSubItems);
            removed.Add(item);
            PlayListItem parent = item.GroupParentItem;
            bool selectionLost = _selectedItem != null && removed.Contains(_selectedItem);
            SuspendLayout();
            foreach (PlayListItem r in removed)
            {
                if (r.Parent == this)
                {
                    Controls.Remove(r);
                }
            }
            if (parent != null)
            {
                parent.GroupSubItems.Remove(item);
                if (parent.GroupSubItems.Count == 0 && parent.Parent == this && !parent.IsShown)
                {
                    parent.MediaTimespans.Clear();
                    parent.Visible = true;
                }
            }
            ResumeLayout(true);
            if (selectionLost)
            {
                SelectedItem = FindNeighbour(index);
            }
            foreach (PlayListItem r in removed)
            {
                r.Dispose();
            }
        }

        /// <summary>
        /// Removes every row.
        /// </summary>
        public void ClearItems()
        {
            SelectedItem = null;
            List<PlayListItem> list = ItemsList;
            SuspendLayout();
            Controls.Clear();
            ResumeLayout(true);
            foreach (PlayListItem item in list)
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// Removes a split parent's segment rows from the list (GroupSubItems is left to the caller).
        /// A selected segment passes the selection to its parent.
        /// </summary>
        public void ClearSubItemsByItem(PlayListItem item)
        {
            if (item == null)
            {
                return;
            }
            List<PlayListItem> subs = new List<PlayListItem>(item.GroupSubItems);
            if (_selectedItem != null && subs.Contains(_selectedItem))
            {
                SelectedItem = item;
            }
            SuspendLayout();
            foreach (PlayListItem sub in subs)
            {
                if (sub.Parent == this)
                {
                    Controls.Remove(sub);
                    sub.Dispose();
                }
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Orders the rows so each parent is followed by its segment rows in GroupSubItems order.
        /// </summary>
        public void SortItems(object arg)
        {
            List<PlayListItem> list = ItemsList;
            List<PlayListItem> order = new List<PlayListItem>();
            foreach (PlayListItem item in list)
            {
                if (item.GroupParentItem != null && list.Contains(item.GroupParentItem))
                {
                    continue;
                }
                order.Add(item);
                PlayListItem parent = item;
                order.AddRange(list.Where(s => s.GroupParentItem == parent)
                    .OrderBy(s => parent.GroupSubItems.Contains(s) ? parent.GroupSubItems.IndexOf(s) : int.MaxValue));
            }
            SuspendLayout();
            for (int i = 0; i < order.Count; i++)
            {
                Controls.SetChildIndex(order[i], i);
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Scrolls the list so the row is in view.
        /// </summary>
        public void ShowSelectedItem(PlayListItem item)
        {
            if (item != null && item.Parent == this && item.IsShown)
            {
                PerformLayout();
                ScrollControlIntoView(item);
            }
        }

        internal void RaiseMediaInfoChanged(PlayListItem item)
        {
            if (MediaInfoChanged != null)
            {
                MediaInfoChanged(item, EventArgs.Empty);
            }
        }

        internal void RaiseMetaInfoClicks(PlayListItem item)
        {
            if (MetaInfoClicks != null)
            {
                MetaInfoClicks(item, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The first shown row at or after index, else the last shown row before it.
        /// </summary>
        private PlayListItem FindNeighbour(int index)
        {
            List<PlayListItem> list = ItemsList;
            index = Math.Max(0, index);
            for (int i = index; i < list.Count; i++)
            {
                if (list[i].IsShown)
                {
                    return list[i];
                }
            }
            for (int i = Math.Min(index, list.Count) - 1; i >= 0; i--)
            {
                if (list[i].IsShown)
                {
                    return list[i];
                }
            }
            return null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            PlayListItem item = e.Control as PlayListItem;
            if (item != null)
            {
                item.ContextMenuStrip = ContextMenuStrip;
                item.SetSelected(item == _selectedItem);
            }
            base.OnControlAdded(e);
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            foreach (PlayListItem item in ItemsList)
            {
                item.ContextMenuStrip = ContextMenuStrip;
            }
            base.OnContextMenuStripChanged(e);
        }

        /// <summary>
        /// Stacks the shown rows; the width leaves room for the vertical scroll bar when the rows
        /// overflow, so no horizontal scroll bar is needed.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (!_arranging)
            {
                _arranging = true;
                try
                {
                    List<PlayListItem> list = ItemsList;
                    int shown = list.Count(i => i.IsShown);
                    int width = Width;
                    if (shown * (PlayListItem.ItemHeight + _lineSpacing) + _lineSpacing > Height)
                    {
                        width -= SystemInformation.VerticalScrollBarWidth;
                    }
                    width = Math.Max(16, width - 2 * _columnSpacing);
                    Point origin = AutoScrollPosition;
                    int y = origin.Y + _lineSpacing;
                    foreach (PlayListItem item in list)
                    {
                        if (item.IsShown)
                        {
                            item.SetBounds(origin.X + _columnSpacing, y, width, PlayListItem.ItemHeight);
                            y += PlayListItem.ItemHeight + _lineSpacing;
                        }
                        else
                        {
                            item.SetBounds(origin.X + _columnSpacing, origin.Y, width, PlayListItem.ItemHeight);
                        }
                    }
                }
                finally
                {
                    _arranging = false;
                }
            }
            base.OnLayout(levent);
        }

        /// <summary>
        /// Reads an image file into memory (the file is not kept open) and scales it to fit max;
        /// null when the file is missing or unreadable.
        /// </summary>
        internal static Image LoadThumbnail(string path, Size max)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
                using (Image img = Image.FromStream(ms))
                {
                    float scale = Math.Min(1f, Math.Min((float)max.Width / img.Width, (float)max.Height / img.Height));
                    return new Bitmap(img, Math.Max(1, (int)(img.Width * scale)), Math.Max(1, (int)(img.Height * scale)));
                }
            }
            catch (Exception ex)
            {
                DRM.MessagePro.LogManager.WriteLineError("Failed to load image " + path + ", error:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A plain placeholder picture: a coloured box with a word on it.
        /// </summary>
        private static Image CreatePlaceholder(string text, Color back)
        {
            Bitmap bmp = new Bitmap(96, 72);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.Clear(back);
                g.DrawString(text, font, Brushes.White, new RectangleF(0, 0, bmp.Width, bmp.Height), format);
            }
            return bmp;
        }
    }
}
