using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// A combo box whose owner-drawn entries use SelectedItemColor for the highlighted entry and,
    /// with ShowImage, draw each NewComboboxItem's Image before its text.
    /// </summary>
    public class NewCombobox : ComboBox
    {
        private bool _showImage;
        private Color _selectedItemColor = Color.Empty;

        public Color HeaderBorderColor { get; set; }

        /// <summary>The background of the highlighted entry; empty for the system colour.</summary>
        public Color SelectedItemColor
        {
            get { return _selectedItemColor; }
            set { _selectedItemColor = value; Invalidate(); }
        }

        /// <summary>True draws the entries' images; it turns owner drawing on.</summary>
        public bool ShowImage
        {
            get { return _showImage; }
            set
            {
                _showImage = value;
                if (value && DrawMode == DrawMode.Normal)
                {
                    DrawMode = DrawMode.OwnerDrawFixed;
                }
                Invalidate();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            Color back = selected ? (_selectedItemColor.IsEmpty ? SystemColors.Highlight : _selectedItemColor) : BackColor;
            Color fore = selected ? SystemColors.HighlightText : ForeColor;
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Rectangle r = e.Bounds;
                if (_showImage)
                {
                    int size = r.Height - 2;
                    NewComboboxItem entry = item as NewComboboxItem;
                    if (entry != null && entry.Image != null)
                    {
                        e.Graphics.DrawImage(entry.Image, new Rectangle(r.X + 2, r.Y + 1, size, size));
                    }
                    r = new Rectangle(r.X + size + 4, r.Y, r.Width - size - 4, r.Height);
                }
                TextRenderer.DrawText(e.Graphics, GetItemText(item), Font, r, fore,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                    TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            base.OnDrawItem(e);
        }
    }
}
