using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace VideoConVerterApp
{
    /// <summary>
    /// Applies the skin: each form's skins\&lt;form name&gt;.xml gives its background colour and image,
    /// which MainImage shows over the whole client area.
    /// </summary>
    public static class FormStyleFunc
    {
        /// <summary>
        /// Lays the form's MainImage over its client area with the skin's background. Returns
        /// false when the skin file is missing or unreadable.
        /// </summary>
        public static bool LoadSkinInfo(Form form)
        {
            string skinDir = Path.Combine(Application.StartupPath, "skins");
            string skinFile = Path.Combine(skinDir, form.Name + ".xml");
            if (!File.Exists(skinFile))
            {
                return false;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(skinFile);
                Color back = ColorTranslator.FromHtml(doc.DocumentElement.SelectSingleNode("BackColor").InnerText);
                XmlNode imageNode = doc.DocumentElement.SelectSingleNode("BackImage");
                form.BackColor = back;
                Control[] found = form.Controls.Find("MainImage", false);
                if (found.Length > 0 && found[0] is PictureBox)
                {
                    PictureBox mainImage = (PictureBox)found[0];
                    mainImage.BackColor = back;
                    mainImage.Location = Point.Empty;
                    mainImage.Size = form.ClientSize;
                    mainImage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
                    mainImage.SizeMode = PictureBoxSizeMode.StretchImage;
                    if (imageNode != null && File.Exists(Path.Combine(skinDir, imageNode.InnerText)))
                    {
                        mainImage.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(skinDir, imageNode.InnerText))));
                    }
                    mainImage.SendToBack();
                }
                return true;
            }
            catch (Exception ex)
            {
                DRM.MessagePro.LogManager.WriteLineError("Failed to load the skin " + skinFile + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Gives the form the shape of its skin image.
        /// </summary>
        public static void SetRgn(PictureBox image)
        {
            Form form = image.FindForm();
            if (form != null)
            {
                form.Region = new Region(new Rectangle(Point.Empty, form.ClientSize));
            }
        }

        /// <summary>
        /// Centres the label horizontally in the container.
        /// </summary>
        public static void SetLabelCenterInControl(Label label, Control container)
        {
            label.Left = (container.ClientSize.Width - label.Width) / 2;
        }
    }
}
