using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp
{
    /// <summary>
    /// The skinned check box. When the skin gives the Yes (checked) or No (unchecked) images they
    /// are drawn in place of the box; otherwise it looks like a plain CheckBox.
    /// </summary>
    public class NewCheckButton : CheckBox
    {
        private readonly MouseState _mouseState;

        /// <summary>
        /// 实例化对象, and adds it to the form's component container.
        /// </summary>
        public NewCheckButton(IContainer container)
        {
            _mouseState = new MouseState(this);
            if (container != null)
            {
                container.Add(this);
            }
        }

        public Image NoBtnDisabled { get; set; }
        public Image NoBtnMouseDown { get; set; }
        public Image NoBtnMouseOn { get; set; }
        public Image NoBtnNormal { get; set; }
        public Image YesBtnDisabled { get; set; }
        public Image YesBtnMouseDown { get; set; }
        public Image YesBtnMouseOn { get; set; }
        public Image YesBtnNormal { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img = Checked
                ? PickImage(Enabled, _mouseState.Down, _mouseState.Hover, YesBtnNormal, YesBtnMouseOn, YesBtnMouseDown, YesBtnDisabled)
                : PickImage(Enabled, _mouseState.Down, _mouseState.Hover, NoBtnNormal, NoBtnMouseOn, NoBtnMouseDown, NoBtnDisabled);
            if (img == null)
            {
                base.OnPaint(e);
                return;
            }
            base.OnPaintBackground(e);
            PaintImageAndText(this, e.Graphics, img);
        }

        /// <summary>
        /// The image for the mouse state, falling back to the normal image; null when the skin gives none.
        /// </summary>
        internal static Image PickImage(bool enabled, bool down, bool hover, Image normal, Image on, Image pressed, Image disabled)
        {
            if (!enabled)
            {
                return disabled ?? normal;
            }
            if (down)
            {
                return pressed ?? normal;
            }
            if (hover)
            {
                return on ?? normal;
            }
            return normal;
        }

        /// <summary>
        /// Draws the state image at the left, vertically centred, and the text after it.
        /// </summary>
        internal static void PaintImageAndText(ButtonBase button, Graphics g, Image img)
        {
            int h = Math.Min(img.Height, button.Height);
            int w = img.Height > 0 ? img.Width * h / img.Height : 0;
            g.DrawImage(img, new Rectangle(0, (button.Height - h) / 2, w, h));
            Rectangle textRect = new Rectangle(w + 3, 0, Math.Max(0, button.Width - w - 3), button.Height);
            TextRenderer.DrawText(g, button.Text, button.Font, textRect, button.Enabled ? button.ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}
