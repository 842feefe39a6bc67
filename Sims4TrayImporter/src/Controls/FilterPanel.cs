/*
 * Lays out five drop-down-only combo boxes in a single auto-sized row docked to the top. Four
 * columns split the free width at 25% each and the last is fixed at 60 pixels. The panel only
 * builds the layout and fills no items.
 */
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// Filter dropdown select panel 
    /// </summary>
    public class FilterPanel : UserControl
    {
        public FilterPanel()
        {
            InitializeComponent();
        }   

        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox choiceCategory;
        private ComboBox choiceSim;
        private ComboBox choiceOccult;
        private ComboBox choiceOutfit;
        private ComboBox choiceOutfitIndex;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.choiceCategory = new ComboBox();
            this.choiceSim = new ComboBox();
            this.choiceOccult = new ComboBox();
            this.choiceOutfit = new ComboBox();
            this.choiceOutfitIndex = new ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Controls.Add(this.choiceCategory, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.choiceSim, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.choiceOccult, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.choiceOutfit, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.choiceOutfitIndex, 4, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(460, 21);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // choiceCategory
            // 
            this.choiceCategory.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choiceCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choiceCategory.FormattingEnabled = true;
            this.choiceCategory.Location = new System.Drawing.Point(0, 0);
            this.choiceCategory.Margin = new Padding(0);
            this.choiceCategory.Name = "choiceCategory";
            this.choiceCategory.Size = new System.Drawing.Size(100, 21);
            this.choiceCategory.TabIndex = 0;
            // 
            // choiceSim
            // 
            this.choiceSim.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choiceSim.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choiceSim.FormattingEnabled = true;
            this.choiceSim.Location = new System.Drawing.Point(106, 0);
            this.choiceSim.Margin = new Padding(6, 0, 0, 0);
            this.choiceSim.Name = "choiceSim";
            this.choiceSim.Size = new System.Drawing.Size(94, 21);
            this.choiceSim.TabIndex = 1;
            // 
            // choiceOccult
            // 
            this.choiceOccult.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choiceOccult.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choiceOccult.FormattingEnabled = true;
            this.choiceOccult.Location = new System.Drawing.Point(206, 0);
            this.choiceOccult.Margin = new Padding(6, 0, 0, 0);
            this.choiceOccult.Name = "choiceOccult";
            this.choiceOccult.Size = new System.Drawing.Size(94, 21);
            this.choiceOccult.TabIndex = 2;
            // 
            // choiceOutfit
            // 
            this.choiceOutfit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choiceOutfit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choiceOutfit.FormattingEnabled = true;
            this.choiceOutfit.Location = new System.Drawing.Point(306, 0);
            this.choiceOutfit.Margin = new Padding(6, 0, 0, 0);
            this.choiceOutfit.Name = "choiceOutfit";
            this.choiceOutfit.Size = new System.Drawing.Size(94, 21);
            this.choiceOutfit.TabIndex = 3;
            // 
            // choiceOutfitIndex
            // 
            this.choiceOutfitIndex.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.choiceOutfitIndex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.choiceOutfitIndex.FormattingEnabled = true;
            this.choiceOutfitIndex.Location = new System.Drawing.Point(406, 0);
            this.choiceOutfitIndex.Margin = new Padding(6, 0, 0, 0);
            this.choiceOutfitIndex.Name = "choiceOutfitIndex";
            this.choiceOutfitIndex.Size = new System.Drawing.Size(54, 21);
            this.choiceOutfitIndex.TabIndex = 4;
            // 
            // FilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FilterPanel";
            this.Size = new System.Drawing.Size(460, 21);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
