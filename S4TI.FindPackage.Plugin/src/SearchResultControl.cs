/*
 * A user control made only of designer layout: a split container with a tree view on the left,
 * limited to at least 200 pixels and split at 400, and a read-only hex box and rich text box both
 * docked to fill the right panel. No event handlers are wired, so it only displays whatever is put
 * into these views.
 */
using System.Drawing;
using SeldaZa.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms;

using Sims4.GameData;
using Sims4.GameInfo;

using ThtmImport;
using SeldaZa.Drawing;

namespace FindPackage 
{
    public class SearchResultControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SearchResultControl() : base()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The components container is disposed only when set; the child controls are disposed
            // through the base class.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewAero1 = new SeldaZa.Windows.Forms.TreeViewAero();
            this.hexBox1 = new ThtmImport.HexBox();
            this.richTextBoxEx1 = new SeldaZa.Windows.Forms.RichTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewAero1);
            this.splitContainer1.Panel1MinSize = 200;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.hexBox1);
            this.splitContainer1.Panel2.Controls.Add(this.richTextBoxEx1);
            this.splitContainer1.Size = new System.Drawing.Size(796, 539);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 3;
            // 
            // treeViewAero1
            // 
            this.treeViewAero1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewAero1.Location = new System.Drawing.Point(0, 0);
            this.treeViewAero1.Name = "treeViewAero1";
            this.treeViewAero1.Size = new System.Drawing.Size(400, 539);
            this.treeViewAero1.TabIndex = 0;
            // 
            // hexBox1
            // 
            this.hexBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hexBox1.Location = new System.Drawing.Point(0, 0);
            this.hexBox1.Name = "hexBox1";
            this.hexBox1.ReadOnly = true;
            this.hexBox1.Size = new System.Drawing.Size(392, 539);
            this.hexBox1.TabIndex = 2;
            // 
            // richTextBoxEx1
            // 
            this.richTextBoxEx1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxEx1.DetectUrls = false;
            this.richTextBoxEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxEx1.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxEx1.Name = "richTextBoxEx1";
            this.richTextBoxEx1.ReadOnly = true;
            this.richTextBoxEx1.Size = new System.Drawing.Size(392, 539);
            this.richTextBoxEx1.TabIndex = 1;
            this.richTextBoxEx1.Text = "";
            this.richTextBoxEx1.WordWrap = false;
            // 
            // SearchResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SearchResultControl";
            this.Size = new System.Drawing.Size(796, 539);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private SeldaZa.Windows.Forms.TreeViewAero treeViewAero1;
        /// <summary>
        /// Comes from the ThtmImport namespace, not the FindPackage one used by the binary result
        /// control.
        /// </summary>
        private ThtmImport.HexBox hexBox1;
        private SeldaZa.Windows.Forms.RichTextBoxEx richTextBoxEx1;
    }
}
