using System.Drawing;

namespace VideoConVerterApp.CustContrls
{
    /// <summary>
    /// One entry of a NewCombobox data source (DisplayMember "Text", ValueMember "Value").
    /// </summary>
    public class NewComboboxItem
    {
        public string Text { get; set; }

        public int Value { get; set; }

        /// <summary>The picture drawn before the text when the box's ShowImage is true.</summary>
        public Image Image { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
