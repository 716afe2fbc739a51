using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProFile.Controls
{
    /// <summary>
    /// The profile tree dialog: one node per group with a node per profile below it. A node's
    /// StateImageIndex is its tick: 0 unchecked, 1 checked, 2 partly checked (groups only), and
    /// Checked follows it. The caller fills the tree and reads it back after OK.
    /// </summary>
    public class Customize : Form
    {
        /// <summary>The group and profile tree.</summary>
        public TreeView treeView1 = new TreeView();
        /// <summary>The group icons, keyed by group id.</summary>
        public ImageList imageList1 = new ImageList();
        private ImageList _stateImages = new ImageList();

        /// <summary>
        /// Builds the dialog.
        /// </summary>
        public Customize()
        {
            this.Text = "Customize";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 420);

            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.ImageSize = new Size(16, 16);
            _stateImages.ColorDepth = ColorDepth.Depth32Bit;
            _stateImages.ImageSize = new Size(16, 16);
            for (int state = 0; state < 3; state++)
            {
                _stateImages.Images.Add(CreateStateImage(state));
            }
            Label label = new Label();
            label.Text = "Choose the profiles to show:";
            label.AutoSize = true;
            label.Location = new Point(12, 12);
            treeView1.Location = new Point(12, 32);
            treeView1.Size = new Size(296, 340);
            treeView1.ImageList = imageList1;
            treeView1.StateImageList = _stateImages;
            treeView1.NodeMouseClick += TreeView1_NodeMouseClick;
            Button okBtn = new Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(152, 384);
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(233, 384);
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            this.Controls.AddRange(new Control[] { label, treeView1, okBtn, cancelBtn });
        }

        /// <summary>
        /// Recomputes the state of node's parent from its children: all checked gives 1, none
        /// gives 0, some give 2 (not Checked).
        /// </summary>
        public void CheckNodes(TreeNode node)
        {
            TreeNode parent = node.Parent;
            if (parent == null)
            {
                return;
            }
            int checkedCount = 0;
            foreach (TreeNode child in parent.Nodes)
            {
                if (child.Checked)
                {
                    checkedCount++;
                }
            }
            SetState(parent, checkedCount == 0 ? 0 : checkedCount == parent.Nodes.Count ? 1 : 2);
        }

        /// <summary>
        /// A click on a node's tick or text toggles it: a profile toggles itself and updates its
        /// group, a group gives all its profiles its new state. Clicks on the expand glyph do not.
        /// </summary>
        private void TreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.X < e.Node.Bounds.Left - 2 * treeView1.ImageList.ImageSize.Width - 8)
            {
                return;
            }
            int state = e.Node.StateImageIndex == 1 ? 0 : 1;
            SetState(e.Node, state);
            if (e.Node.Parent != null)
            {
                CheckNodes(e.Node);
            }
            else
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    SetState(child, state);
                }
            }
        }

        private static void SetState(TreeNode node, int state)
        {
            node.StateImageIndex = state;
            node.Checked = state == 1;
        }

        /// <summary>
        /// A 16x16 tick box: empty (0), ticked (1) or with a filled square (2).
        /// </summary>
        private static Bitmap CreateStateImage(int state)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                g.FillRectangle(Brushes.White, 2, 2, 12, 12);
                g.DrawRectangle(Pens.DimGray, 2, 2, 12, 12);
                if (state == 1)
                {
                    using (Pen pen = new Pen(Color.Black, 2))
                    {
                        g.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 4) });
                    }
                }
                else if (state == 2)
                {
                    g.FillRectangle(Brushes.Black, 5, 5, 7, 7);
                }
            }
            return bitmap;
        }
    }
}
