using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// The skinned radio button. When the skin gives the Yes (checked) or No (unchecked) images they
    /// are drawn in place of the dot; otherwise it looks like a plain RadioButton.
    /// </summary>
    public class NewRadioButton : RadioButton
    {
        private bool _hover;
        private bool _down;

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
                ? NewCheckButton.PickImage(Enabled, _down, _hover, YesBtnNormal, YesBtnMouseOn, YesBtnMouseDown, YesBtnDisabled)
                : NewCheckButton.PickImage(Enabled, _down, _hover, NoBtnNormal, NoBtnMouseOn, NoBtnMouseDown, NoBtnDisabled);
            if (img == null)
            {
                base.OnPaint(e);
                return;
            }
            base.OnPaintBackground(e);
            NewCheckButton.PaintImageAndText(this, e.Graphics, img);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = _down = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _down = e.Button == MouseButtons.Left;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _down = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
