using System.Windows.Forms;

namespace DRM.Controls
{
    /// <summary>
    /// The skinned label: a label whose background shows the skin behind it.
    /// </summary>
    public class DRMLabel : Label
    {
        public DRMLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
