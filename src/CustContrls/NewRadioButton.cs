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
        private readonly MouseState _mouseState;

        public NewRadioButton()
        {
            _mouseState = new MouseState(this);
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
                ? NewCheckButton.PickImage(Enabled, _mouseState.Down, _mouseState.Hover, YesBtnNormal, YesBtnMouseOn, YesBtnMouseDown, YesBtnDisabled)
                : NewCheckButton.PickImage(Enabled, _mouseState.Down, _mouseState.Hover, NoBtnNormal, NoBtnMouseOn, NoBtnMouseDown, NoBtnDisabled);
            if (img == null)
            {
                base.OnPaint(e);
                return;
            }
            base.OnPaintBackground(e);
            NewCheckButton.PaintImageAndText(this, e.Graphics, img);
        }
    }
}
