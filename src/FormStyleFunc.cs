using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace VideoConVerterApp
{
    /// <summary>
    /// Applies the skin: each form's skins\&lt;form name&gt;.xml gives its background colour and image,
    /// which MainImage shows over the whole client area, and its controls' captions and texts.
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
                foreach (XmlElement setting in doc.DocumentElement.SelectNodes("Control"))
                {
                    ApplySetting(form, setting);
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
        /// Sets the skin's properties (captions, texts, visibility) on the form's field named by
        /// the setting's name attribute.
        /// </summary>
        private static void ApplySetting(Form form, XmlElement setting)
        {
            FieldInfo field = form.GetType().GetField(setting.GetAttribute("name"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object target = field == null ? null : field.GetValue(form);
            if (target == null)
            {
                return;
            }
            // Place puts the control where the named control is (tab pages that share one place).
            if (setting.HasAttribute("Place"))
            {
                ((Control)target).Location = ((Control)form.GetType().GetField(setting.GetAttribute("Place"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form)).Location;
            }
            // A DRMImageList gets the skin's pictures named in its Images attribute.
            if (target is CustContrls.DRMImageList && setting.HasAttribute("Images"))
            {
                foreach (string name in setting.GetAttribute("Images").Split(','))
                {
                    ((CustContrls.DRMImageList)target).ImageList.Add(Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(Application.StartupPath, "skins", name.Trim())))));
                }
            }
            foreach (XmlAttribute attribute in setting.Attributes)
            {
                PropertyInfo property = target.GetType().GetProperty(attribute.Name);
                if (property != null)
                {
                    property.SetValue(target, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value), null);
                }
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
