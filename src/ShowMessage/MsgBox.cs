/*
 * Shows a modal message dialog built in code. The private constructor lays out an icon, the text,
 * an optional check box and a right-aligned row of buttons chosen from MessageBoxButtons. The
 * static Show builds one, shows it and disposes it, and copies the check box's state into
 * IsChecked only when the box was shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ShowMessage
{
    /// <summary>
    /// question picks the system question icon; any other value shows the exclamation icon.
    /// </summary>
    public enum PicType
    {
        error,
        question,
    }

    /// <summary>
    /// The program's message box: a title, a text, an icon, the given buttons and an optional
    /// "Don't show this again" box whose state is IsChecked.
    /// </summary>
    public class MsgBox : Form
    {
        /// <summary>The state of the last Show's "Don't show this again" box, and its start state.</summary>
        public static bool IsChecked { get; set; }

        private readonly CheckBox _check = new CheckBox();

        private MsgBox(string title, string text, PicType icon, MessageBoxButtons buttons, bool showCheck)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // The check box needs 30 extra pixels. The buttons are placed from the bottom edge, so
            // they move down along with it.
            ClientSize = new Size(380, showCheck ? 170 : 140);
            PictureBox pic = new PictureBox
            {
                Image = (icon == PicType.question ? SystemIcons.Question : SystemIcons.Exclamation).ToBitmap(),
                Location = new Point(16, 20),
                Size = new Size(32, 32),
            };
            Label label = new Label { Text = text, Location = new Point(60, 16), Size = new Size(304, 80), Name = "TextLab" };
            Controls.Add(pic);
            Controls.Add(label);
            if (showCheck)
            {
                _check.Text = "Don't show this again";
                // Starts from the static IsChecked, so the box carries the last answer into the
                // next call.
                _check.Checked = IsChecked;
                _check.Location = new Point(60, 100);
                _check.AutoSize = true;
                Controls.Add(_check);
            }
            DialogResult[] results;
            string[] captions;
            switch (buttons)
            {
                case MessageBoxButtons.YesNo:
                    results = new[] { DialogResult.Yes, DialogResult.No };
                    captions = new[] { "Yes", "No" };
                    break;
                case MessageBoxButtons.OKCancel:
                    results = new[] { DialogResult.OK, DialogResult.Cancel };
                    captions = new[] { "OK", "Cancel" };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    captions = new[] { "Yes", "No", "Cancel" };
                    break;
                // Any other MessageBoxButtons value, such as RetryCancel, falls back to a single
                // OK button.
                default:
                    results = new[] { DialogResult.OK };
                    captions = new[] { "OK" };
                    break;
            }
            for (int i = 0; i < results.Length; i++)
            {
                // Buttons are right-aligned in 90-pixel steps. For YesNo in a form 380 pixels
                // wide, Yes sits at x 200 and No at x 290, ending 10 pixels from the edge; y is 38
                // pixels above the bottom.
                Button button = new Button
                {
                    Text = captions[i],
                    DialogResult = results[i],
                    Size = new Size(80, 26),
                    Location = new Point(ClientSize.Width - (results.Length - i) * 90, ClientSize.Height - 38),
                };
                Controls.Add(button);
                if (i == 0)
                {
                    // The first button answers Enter. No CancelButton is assigned.
                    AcceptButton = button;
                }
            }
        }

        public static DialogResult Show(string title, string text, PicType icon, MessageBoxButtons buttons, bool showCheck)
        {
            using (MsgBox box = new MsgBox(title, text, icon, buttons, showCheck))
            {
                DialogResult result = box.ShowDialog();
                if (showCheck)
                {
                    // Read inside the using block, before the form is disposed. When showCheck is
                    // false, IsChecked keeps its old value.
                    IsChecked = box._check.Checked;
                }
                return result;
            }
        }
    }
}
