using System;

namespace FindPackage 
{
    partial class SearchBinaryResultControl 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.chSource = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbTypeFilter = new System.Windows.Forms.Label();
            this.lbSource = new System.Windows.Forms.Label();
            this.txFilePattern = new System.Windows.Forms.TextBox();
            this.lbFileFormat = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.txFilterType = new System.Windows.Forms.TextBox();
            this.lbGroupFilter = new System.Windows.Forms.Label();
            this.txFilterGroup = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewAero1 = new SeldaZa.Windows.Forms.TreeViewAero();
            this.hexBox1 = new FindPackage.HexBox();
            this.richTextBoxEx1 = new SeldaZa.Windows.Forms.RichTextBoxEx();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chSource
            // 
            this.chSource.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chSource.FormattingEnabled = true;
            this.chSource.Items.AddRange(new object[] {
            "Data\\Client",
            "Delta"});
            this.chSource.Location = new System.Drawing.Point(3, 19);
            this.chSource.Name = "chSource";
            this.chSource.Size = new System.Drawing.Size(121, 21);
            this.chSource.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lbTypeFilter, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.chSource, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbSource, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txFilePattern, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbFileFormat, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDefault, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.txFilterType, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbGroupFilter, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.txFilterGroup, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(796, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lbTypeFilter
            // 
            this.lbTypeFilter.AutoSize = true;
            this.lbTypeFilter.Location = new System.Drawing.Point(506, 2);
            this.lbTypeFilter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lbTypeFilter.Name = "lbTypeFilter";
            this.lbTypeFilter.Size = new System.Drawing.Size(56, 13);
            this.lbTypeFilter.TabIndex = 10;
            this.lbTypeFilter.Text = "Type Filter";
            // 
            // lbSource
            // 
            this.lbSource.AutoSize = true;
            this.lbSource.Location = new System.Drawing.Point(3, 2);
            this.lbSource.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(41, 13);
            this.lbSource.TabIndex = 2;
            this.lbSource.Text = "Source";
            // 
            // txFilePattern
            // 
            this.txFilePattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txFilePattern.Location = new System.Drawing.Point(130, 19);
            this.txFilePattern.Name = "txFilePattern";
            this.txFilePattern.Size = new System.Drawing.Size(370, 20);
            this.txFilePattern.TabIndex = 4;
            this.txFilePattern.Text = "Client*Build?.package";
            // 
            // lbFileFormat
            // 
            this.lbFileFormat.AutoSize = true;
            this.lbFileFormat.Location = new System.Drawing.Point(130, 2);
            this.lbFileFormat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lbFileFormat.Name = "lbFileFormat";
            this.lbFileFormat.Size = new System.Drawing.Size(84, 13);
            this.lbFileFormat.TabIndex = 5;
            this.lbFileFormat.Text = "Filename Format";
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDefault.Location = new System.Drawing.Point(718, 18);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(75, 23);
            this.btnDefault.TabIndex = 6;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // txFilterType
            // 
            this.txFilterType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txFilterType.Location = new System.Drawing.Point(506, 19);
            this.txFilterType.Name = "txFilterType";
            this.txFilterType.Size = new System.Drawing.Size(100, 20);
            this.txFilterType.TabIndex = 9;
            // 
            // lbGroupFilter
            // 
            this.lbGroupFilter.AutoSize = true;
            this.lbGroupFilter.Location = new System.Drawing.Point(612, 2);
            this.lbGroupFilter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lbGroupFilter.Name = "lbGroupFilter";
            this.lbGroupFilter.Size = new System.Drawing.Size(61, 13);
            this.lbGroupFilter.TabIndex = 11;
            this.lbGroupFilter.Text = "Group Filter";
            // 
            // txFilterGroup
            // 
            this.txFilterGroup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txFilterGroup.Location = new System.Drawing.Point(612, 19);
            this.txFilterGroup.Name = "txFilterGroup";
            this.txFilterGroup.Size = new System.Drawing.Size(100, 20);
            this.txFilterGroup.TabIndex = 12;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 50);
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
            this.splitContainer1.Size = new System.Drawing.Size(796, 489);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 2;
            // 
            // treeViewAero1
            // 
            this.treeViewAero1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewAero1.Location = new System.Drawing.Point(0, 0);
            this.treeViewAero1.Name = "treeViewAero1";
            this.treeViewAero1.Size = new System.Drawing.Size(400, 489);
            this.treeViewAero1.TabIndex = 0;
            this.treeViewAero1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAero1_AfterSelect);
            // 
            // hexBox1
            // 
            this.hexBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hexBox1.Location = new System.Drawing.Point(0, 0);
            this.hexBox1.Name = "hexBox1";
            this.hexBox1.ReadOnly = true;
            this.hexBox1.Size = new System.Drawing.Size(392, 489);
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
            this.richTextBoxEx1.Size = new System.Drawing.Size(392, 489);
            this.richTextBoxEx1.TabIndex = 1;
            this.richTextBoxEx1.Text = "";
            this.richTextBoxEx1.WordWrap = false;
            // 
            // SearchBinaryResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SearchBinaryResultControl";
            this.Size = new System.Drawing.Size(796, 539);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ComboBox chSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.TextBox txFilePattern;
        private System.Windows.Forms.Label lbFileFormat;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private SeldaZa.Windows.Forms.TreeViewAero treeViewAero1;
        private SeldaZa.Windows.Forms.RichTextBoxEx richTextBoxEx1;
        private FindPackage.HexBox hexBox1;
        private System.Windows.Forms.Label lbTypeFilter;
        private System.Windows.Forms.TextBox txFilterType;
        private System.Windows.Forms.Label lbGroupFilter;
        private System.Windows.Forms.TextBox txFilterGroup;
    }
}
