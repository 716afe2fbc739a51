using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// A control that carries a list of images (the 3D glasses pictures the skin gives).
    /// </summary>
    public class DRMImageList : Control
    {
        private readonly List<Image> _imageList = new List<Image>();

        /// <summary>
        /// It only holds pictures, so it is never shown.
        /// </summary>
        public DRMImageList()
        {
            Visible = false;
        }

        /// <summary>The images; empty when the skin gives none.</summary>
        public List<Image> ImageList
        {
            get { return _imageList; }
        }
    }
}
