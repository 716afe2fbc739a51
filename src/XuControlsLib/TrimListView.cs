using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoConVerterApp;

namespace XuControlsLib
{
    /// <summary>
    /// One row of a TrimListView: a segment's name and times (microseconds). Changing them repaints the list.
    /// </summary>
    public class TrimItem
    {
        private long _startTime;
        private long _endTime;
        private string _itemName;

        internal TrimListView Owner;

        /// <summary>False for a deleted segment: the row stays, hidden, so indices keep matching the segments.</summary>
        internal bool IsSave;

        public long StartTime
        {
            get { return _startTime; }
            set { _startTime = value; Repaint(); }
        }

        public long EndTime
        {
            get { return _endTime; }
            set { _endTime = value; Repaint(); }
        }

        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; Repaint(); }
        }

        private void Repaint()
        {
            if (Owner != null)
            {
                Owner.Invalidate();
            }
        }
    }

    /// <summary>
    /// The list of trim segments: name, start, end and length columns at the ElementTI*L offsets.
    /// Rows added with isSave false, and rows deleted with DeleteItem, are kept hidden, so row
    /// indices (SelectedIndex) always match the segment list they were built from; Count is the
    /// number of shown rows.
    /// </summary>
    public class TrimListView : Panel
    {
        private readonly List<TrimItem> _items = new List<TrimItem>();
        private int _selectedIndex = -1;
        private int _itemHeight = 18;
        private int _titleL, _startL, _endL, _lengthL;
        private Color _selectedItemColor = Color.Empty;

        /// <summary>Raised when the selected row changes.</summary>
        public event EventHandler SelectedChanged;

        /// <summary>
        /// 实例化对象.
        /// </summary>
        public TrimListView()
        {
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public int ElementTITtileL { get { return _titleL; } set { _titleL = value; Invalidate(); } }
        public int ElementTIStartL { get { return _startL; } set { _startL = value; Invalidate(); } }
        public int ElementTIEndL { get { return _endL; } set { _endL = value; Invalidate(); } }
        public int ElementTILengthL { get { return _lengthL; } set { _lengthL = value; Invalidate(); } }

        /// <summary>The row height in pixels.</summary>
        public int ItemHeight
        {
            get { return _itemHeight; }
            set { _itemHeight = Math.Max(1, value); UpdateScrollSize(); }
        }

        /// <summary>The length of the media being trimmed (microseconds).</summary>
        public long MediaLength { get; set; }

        /// <summary>The background of the selected row; empty for the system colour.</summary>
        public Color SelectedItemColor
        {
            get { return _selectedItemColor; }
            set { _selectedItemColor = value; Invalidate(); }
        }

        /// <summary>The number of shown (kept) rows.</summary>
        public int Count
        {
            get { return _items.FindAll(i => i.IsSave).Count; }
        }

        /// <summary>The index of the selected row among all rows, -1 for none.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
        }

        /// <summary>The selected row, or null. Setting it selects a shown row and raises SelectedChanged.</summary>
        public TrimItem SelectedItem
        {
            get { return _selectedIndex >= 0 ? _items[_selectedIndex] : null; }
            set { Select(value == null ? -1 : _items.IndexOf(value)); }
        }

        /// <summary>
        /// Appends a row and returns it. A kept row is selected when nothing is selected yet.
        /// </summary>
        public TrimItem AddItem(string name, long start, long end, bool isSave)
        {
            TrimItem item = new TrimItem { ItemName = name, StartTime = start, EndTime = end, IsSave = isSave };
            item.Owner = this;
            _items.Add(item);
            UpdateScrollSize();
            if (isSave && _selectedIndex < 0)
            {
                Select(_items.Count - 1);
            }
            return item;
        }

        /// <summary>
        /// Removes every row and the selection.
        /// </summary>
        public void Clear()
        {
            foreach (TrimItem item in _items)
            {
                item.Owner = null;
            }
            _items.Clear();
            _selectedIndex = -1;
            UpdateScrollSize();
        }

        /// <summary>
        /// Deletes the selected row (it is kept hidden) and selects the next shown row, else the previous one.
        /// </summary>
        public void DeleteItem()
        {
            int index = _selectedIndex;
            if (index < 0)
            {
                return;
            }
            _items[index].IsSave = false;
            int next = -1;
            for (int i = index + 1; i < _items.Count && next < 0; i++)
            {
                if (_items[i].IsSave)
                {
                    next = i;
                }
            }
            for (int i = index - 1; i >= 0 && next < 0; i--)
            {
                if (_items[i].IsSave)
                {
                    next = i;
                }
            }
            UpdateScrollSize();
            Select(next);
        }

        private void Select(int index)
        {
            if (index >= 0 && !_items[index].IsSave)
            {
                return;
            }
            if (index == _selectedIndex)
            {
                return;
            }
            _selectedIndex = index;
            if (index >= 0)
            {
                // Scrolls the row into view.
                int top = RowOf(index) * _itemHeight;
                int scroll = -AutoScrollPosition.Y;
                if (top < scroll)
                {
                    AutoScrollPosition = new Point(0, top);
                }
                else if (top + _itemHeight > scroll + ClientSize.Height)
                {
                    AutoScrollPosition = new Point(0, top + _itemHeight - ClientSize.Height);
                }
            }
            Invalidate();
            if (SelectedChanged != null)
            {
                SelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The position of a row among the shown rows.
        /// </summary>
        private int RowOf(int index)
        {
            int row = 0;
            for (int i = 0; i < index; i++)
            {
                if (_items[i].IsSave)
                {
                    row++;
                }
            }
            return row;
        }

        private void UpdateScrollSize()
        {
            AutoScrollMinSize = new Size(0, Count * _itemHeight);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int row = (e.Y - AutoScrollPosition.Y) / _itemHeight;
            for (int i = 0, shown = 0; i < _items.Count; i++)
            {
                if (_items[i].IsSave && shown++ == row)
                {
                    Select(i);
                    break;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int width = ClientSize.Width;
            int[] cols = { _titleL, _startL, _endL, _lengthL };
            if (_titleL == 0 && _startL == 0 && _endL == 0 && _lengthL == 0)
            {
                cols = new[] { 4, width * 40 / 100, width * 60 / 100, width * 80 / 100 };
            }
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            int y = AutoScrollPosition.Y;
            for (int i = 0; i < _items.Count; i++)
            {
                TrimItem item = _items[i];
                if (!item.IsSave)
                {
                    continue;
                }
                Rectangle row = new Rectangle(0, y, width, _itemHeight);
                y += _itemHeight;
                if (row.Bottom < 0 || row.Top > Height)
                {
                    continue;
                }
                Color fore = ForeColor;
                if (i == _selectedIndex)
                {
                    using (SolidBrush brush = new SolidBrush(_selectedItemColor.IsEmpty ? SystemColors.Highlight : _selectedItemColor))
                    {
                        g.FillRectangle(brush, row);
                    }
                    fore = SystemColors.HighlightText;
                }
                string[] texts =
                {
                    item.ItemName,
                    VideoPlay.FormatTime(item.StartTime),
                    VideoPlay.FormatTime(item.EndTime),
                    VideoPlay.FormatTime(item.EndTime - item.StartTime),
                };
                for (int c = 0; c < cols.Length; c++)
                {
                    int right = c + 1 < cols.Length ? cols[c + 1] - 4 : width;
                    TextRenderer.DrawText(g, texts[c], Font, new Rectangle(cols[c], row.Y, Math.Max(0, right - cols[c]), row.Height), fore, flags);
                }
            }
        }
    }
}
