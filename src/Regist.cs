/*
 * Shows a modal registration dialog with two text boxes, a Register button and a Cancel button.
 * Register runs RegistBtn_Click, which trims both entries, reports an empty one through
 * MsgBox.Show, passes a complete pair to DRM.Licence.LicenceServer.Check and closes with
 * DialogResult.OK only when that returns true. Cancel and the Esc key close the dialog through the
 * Cancel button's own DialogResult, without running the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoConVerterApp
{
    /// <summary>
    /// The registration dialog: a name or e-mail and a registration code, checked by the licence
    /// server. A refused code keeps the dialog open; Cancel returns DialogResult.Cancel.
    /// </summary>
    public class Regist : Form
    {
        private TextBox _nameBox = new TextBox();
        private TextBox _codeBox = new TextBox();

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public Regist()
        {
            this.Text = "Register";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 130);

            Label nameLabel = new Label();
            nameLabel.Text = "Name or E-mail:";
            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(12, 19);
            _nameBox.Location = new Point(130, 16);
            _nameBox.Size = new Size(238, 20);
            Label codeLabel = new Label();
            codeLabel.Text = "Registration code:";
            codeLabel.AutoSize = true;
            codeLabel.Location = new Point(12, 53);
            _codeBox.Location = new Point(130, 50);
            _codeBox.Size = new Size(238, 20);
            Button registBtn = new Button();
            registBtn.Text = "Register";
            registBtn.Location = new Point(212, 94);
            // The Register button has no DialogResult of its own, so a click leaves the dialog
            // open until the handler sets one. AcceptButton makes Enter run the same handler.
            registBtn.Click += RegistBtn_Click;
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(293, 94);
            this.AcceptButton = registBtn;
            this.CancelButton = cancelBtn;
            this.Controls.AddRange(new Control[] { nameLabel, _nameBox, codeLabel, _codeBox, registBtn, cancelBtn });
        }

        private void RegistBtn_Click(object sender, EventArgs e)
        {
            // Both entries are trimmed first, so an entry of only spaces counts as empty.
            string name = _nameBox.Text.Trim();
            string code = _codeBox.Text.Trim();
            // The name is tested first: with both boxes empty, the message asks for the name and
            // the name box gets the focus.
            if (name == "" || code == "")
            {
                ShowMessage.MsgBox.Show("Information",
                    name == "" ? "Please enter your name or e-mail." : "Please enter the registration code.",
                    ShowMessage.PicType.error, MessageBoxButtons.OK, false);
                (name == "" ? _nameBox : _codeBox).Focus();
                return;
            }
            // Reached only when both entries are non-empty. A false result keeps what was typed
            // and returns the focus to the code box.
            if (!DRM.Licence.LicenceServer.Check(name, code))
            {
                ShowMessage.MsgBox.Show("Information", "The registration code is invalid.",
                    ShowMessage.PicType.error, MessageBoxButtons.OK, false);
                _codeBox.Focus();
                return;
            }
            // Setting DialogResult on a modal form closes it and hands OK back to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
