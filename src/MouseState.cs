using System.Windows.Forms;

namespace VideoConVerterApp
{
    /// <summary>
    /// Follows whether the mouse is over a skinned control and whether its left button is down,
    /// repainting the control on each change, so it can pick the image for the state.
    /// </summary>
    internal class MouseState
    {
        public bool Hover;
        public bool Down;

        public MouseState(Control control)
        {
            control.MouseEnter += (s, e) => { Hover = true; control.Invalidate(); };
            control.MouseLeave += (s, e) => { Hover = Down = false; control.Invalidate(); };
            control.MouseDown += (s, e) => { Down = e.Button == MouseButtons.Left; control.Invalidate(); };
            control.MouseUp += (s, e) => { Down = false; control.Invalidate(); };
            control.EnabledChanged += (s, e) => { Hover = Down = false; control.Invalidate(); };
        }
    }
}
