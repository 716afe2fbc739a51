using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp
{
    /// <summary>
    /// Shows the product, company and version from the release info.
    /// </summary>
    public class About : Form
    {
        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public About()
        {
            string product = ProjectInfoManager.ReleaseInfo.CompanyName + " " + ProjectInfoManager.ReleaseInfo.ProductName;
            this.Text = "About " + product;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 140);

            Label productLabel = new Label();
            productLabel.Text = product;
            productLabel.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            productLabel.AutoSize = true;
            productLabel.Location = new Point(16, 16);
            Label versionLabel = new Label();
            versionLabel.Text = "Version " + ProjectInfoManager.ReleaseInfo.Version;
            versionLabel.AutoSize = true;
            versionLabel.Location = new Point(16, 50);
            Label companyLabel = new Label();
            companyLabel.Text = "Copyright (C) " + ProjectInfoManager.ReleaseInfo.CompanyName;
            companyLabel.AutoSize = true;
            companyLabel.Location = new Point(16, 72);
            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(229, 104);
            this.AcceptButton = okBtn;
            this.CancelButton = okBtn;
            this.Controls.AddRange(new Control[] { productLabel, versionLabel, companyLabel, okBtn });
        }
    }
}
