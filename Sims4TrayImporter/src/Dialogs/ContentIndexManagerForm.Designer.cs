namespace Sims4TrayImporter.Dialogs
{
    public partial class ContentIndexManagerForm
    {
        private enum Task
        {
            Main,
            Actions,
            Options,
        }

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.TableLayoutPanel layoutWhatToDo;
        private System.Windows.Forms.Label lbWhatToDo;
        private System.Windows.Forms.Label lbPathTitle;
        private System.Windows.Forms.TableLayoutPanel layoutRoot;
        private System.Windows.Forms.TableLayoutPanel layoutPath;
        private System.Windows.Forms.Label lbPathValue;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel panelTasks;
        private System.Windows.Forms.TableLayoutPanel layoutMain;
        private System.Windows.Forms.Label labelSelectAFile;
        private System.Windows.Forms.Button btnMergeWith;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.TableLayoutPanel layoutOptions;
        private System.Windows.Forms.Label lbOptions;
        private System.Windows.Forms.Button btnBackFromOptions;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label lbSaveSeparateLite;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FlowLayoutPanel panelNavButtons;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Label lbLiteDetails;
        private System.Windows.Forms.RadioButton choiceSaveSeparateLite;
        private System.Windows.Forms.RadioButton choiceSaveAsLite;
        private System.Windows.Forms.Label lbSaveAsLite;
        private System.Windows.Forms.RadioButton choiceSaveNoSeparateLite;
        private System.Windows.Forms.Label lbSaveNoSeparateLite;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.layoutWhatToDo = new System.Windows.Forms.TableLayoutPanel();
            this.lbWhatToDo = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnMergeWith = new System.Windows.Forms.Button();
            this.lbPathTitle = new System.Windows.Forms.Label();
            this.layoutRoot = new System.Windows.Forms.TableLayoutPanel();
            this.panelTasks = new System.Windows.Forms.Panel();
            this.layoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelSelectAFile = new System.Windows.Forms.Label();
            this.layoutPath = new System.Windows.Forms.TableLayoutPanel();
            this.lbPathValue = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.layoutOptions = new System.Windows.Forms.TableLayoutPanel();
            this.lbOptions = new System.Windows.Forms.Label();
            this.btnBackFromOptions = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.lbSaveSeparateLite = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelNavButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOptions = new System.Windows.Forms.Button();
            this.lbSaveAsLite = new System.Windows.Forms.Label();
            this.lbLiteDetails = new System.Windows.Forms.Label();
            this.choiceSaveSeparateLite = new System.Windows.Forms.RadioButton();
            this.choiceSaveAsLite = new System.Windows.Forms.RadioButton();
            this.lbSaveNoSeparateLite = new System.Windows.Forms.Label();
            this.choiceSaveNoSeparateLite = new System.Windows.Forms.RadioButton();
            this.layoutWhatToDo.SuspendLayout();
            this.layoutRoot.SuspendLayout();
            this.panelTasks.SuspendLayout();
            this.layoutMain.SuspendLayout();
            this.layoutPath.SuspendLayout();
            this.layoutOptions.SuspendLayout();
            this.panelNavButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOpen.Location = new System.Drawing.Point(139, 29);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNew.Location = new System.Drawing.Point(139, 87);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSave.Location = new System.Drawing.Point(139, 29);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save As";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnInstall.Enabled = false;
            this.btnInstall.Location = new System.Drawing.Point(139, 116);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnMerge
            // 
            this.btnMerge.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMerge.Enabled = false;
            this.btnMerge.Location = new System.Drawing.Point(139, 58);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(75, 23);
            this.btnMerge.TabIndex = 1;
            this.btnMerge.Text = "Merge";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnLoad.Location = new System.Drawing.Point(139, 58);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 1;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // layoutWhatToDo
            // 
            this.layoutWhatToDo.ColumnCount = 1;
            this.layoutWhatToDo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutWhatToDo.Controls.Add(this.panelNavButtons, 0, 6);
            this.layoutWhatToDo.Controls.Add(this.btnSave, 0, 1);
            this.layoutWhatToDo.Controls.Add(this.lbWhatToDo, 0, 0);
            this.layoutWhatToDo.Controls.Add(this.btnInstall, 0, 4);
            this.layoutWhatToDo.Controls.Add(this.btnMerge, 0, 2);
            this.layoutWhatToDo.Controls.Add(this.btnMergeWith, 0, 3);
            this.layoutWhatToDo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutWhatToDo.Location = new System.Drawing.Point(0, 0);
            this.layoutWhatToDo.Margin = new System.Windows.Forms.Padding(0);
            this.layoutWhatToDo.Name = "layoutWhatToDo";
            this.layoutWhatToDo.RowCount = 7;
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutWhatToDo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutWhatToDo.Size = new System.Drawing.Size(353, 188);
            this.layoutWhatToDo.TabIndex = 1;
            this.layoutWhatToDo.Visible = false;
            // 
            // lbWhatToDo
            // 
            this.lbWhatToDo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbWhatToDo.AutoSize = true;
            this.lbWhatToDo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbWhatToDo.Location = new System.Drawing.Point(113, 5);
            this.lbWhatToDo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this.lbWhatToDo.Name = "lbWhatToDo";
            this.lbWhatToDo.Size = new System.Drawing.Size(127, 13);
            this.lbWhatToDo.TabIndex = 0;
            this.lbWhatToDo.Text = "What do you want to do?";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBack.Location = new System.Drawing.Point(3, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "<- Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnMergeWith
            // 
            this.btnMergeWith.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMergeWith.Enabled = false;
            this.btnMergeWith.Location = new System.Drawing.Point(139, 87);
            this.btnMergeWith.Name = "btnMergeWith";
            this.btnMergeWith.Size = new System.Drawing.Size(75, 23);
            this.btnMergeWith.TabIndex = 4;
            this.btnMergeWith.Text = "Merge With";
            this.btnMergeWith.UseVisualStyleBackColor = true;
            this.btnMergeWith.Click += new System.EventHandler(this.btnMergeWith_Click);
            // 
            // lbPathTitle
            // 
            this.lbPathTitle.AutoSize = true;
            this.lbPathTitle.Location = new System.Drawing.Point(0, 0);
            this.lbPathTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lbPathTitle.Name = "lbPathTitle";
            this.lbPathTitle.Size = new System.Drawing.Size(32, 13);
            this.lbPathTitle.TabIndex = 0;
            this.lbPathTitle.Text = "Path:";
            // 
            // layoutRoot
            // 
            this.layoutRoot.ColumnCount = 1;
            this.layoutRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutRoot.Controls.Add(this.panelTasks, 0, 0);
            this.layoutRoot.Controls.Add(this.layoutPath, 0, 1);
            this.layoutRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "layoutRoot";
            this.layoutRoot.Padding = new System.Windows.Forms.Padding(20);
            this.layoutRoot.RowCount = 2;
            this.layoutRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.layoutRoot.Size = new System.Drawing.Size(393, 261);
            this.layoutRoot.TabIndex = 0;
            // 
            // panelTasks
            // 
            this.panelTasks.Controls.Add(this.layoutOptions);
            this.panelTasks.Controls.Add(this.layoutWhatToDo);
            this.panelTasks.Controls.Add(this.layoutMain);
            this.panelTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTasks.Location = new System.Drawing.Point(20, 20);
            this.panelTasks.Margin = new System.Windows.Forms.Padding(0);
            this.panelTasks.Name = "panelTasks";
            this.panelTasks.Size = new System.Drawing.Size(353, 188);
            this.panelTasks.TabIndex = 1;
            // 
            // layoutMain
            // 
            this.layoutMain.ColumnCount = 1;
            this.layoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutMain.Controls.Add(this.labelSelectAFile, 0, 0);
            this.layoutMain.Controls.Add(this.btnOpen, 0, 1);
            this.layoutMain.Controls.Add(this.btnLoad, 0, 2);
            this.layoutMain.Controls.Add(this.btnNew, 0, 3);
            this.layoutMain.Controls.Add(this.btnContinue, 0, 5);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Margin = new System.Windows.Forms.Padding(0);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.RowCount = 6;
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutMain.Size = new System.Drawing.Size(353, 188);
            this.layoutMain.TabIndex = 1;
            // 
            // labelSelectAFile
            // 
            this.labelSelectAFile.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSelectAFile.AutoSize = true;
            this.labelSelectAFile.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelSelectAFile.Location = new System.Drawing.Point(95, 5);
            this.labelSelectAFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this.labelSelectAFile.Name = "labelSelectAFile";
            this.labelSelectAFile.Size = new System.Drawing.Size(163, 13);
            this.labelSelectAFile.TabIndex = 0;
            this.labelSelectAFile.Text = "Select a file or create a new one.";
            // 
            // layoutPath
            // 
            this.layoutPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutPath.AutoSize = true;
            this.layoutPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutPath.ColumnCount = 2;
            this.layoutPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPath.Controls.Add(this.lbPathTitle, 0, 0);
            this.layoutPath.Controls.Add(this.lbPathValue, 1, 0);
            this.layoutPath.Location = new System.Drawing.Point(20, 228);
            this.layoutPath.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.layoutPath.Name = "layoutPath";
            this.layoutPath.RowCount = 1;
            this.layoutPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPath.Size = new System.Drawing.Size(353, 13);
            this.layoutPath.TabIndex = 8;
            this.layoutPath.Visible = false;
            // 
            // lbPathValue
            // 
            this.lbPathValue.AutoEllipsis = true;
            this.lbPathValue.AutoSize = true;
            this.lbPathValue.Location = new System.Drawing.Point(35, 0);
            this.lbPathValue.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbPathValue.Name = "lbPathValue";
            this.lbPathValue.Size = new System.Drawing.Size(0, 13);
            this.lbPathValue.TabIndex = 1;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnContinue.Enabled = false;
            this.btnContinue.Location = new System.Drawing.Point(139, 162);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(75, 23);
            this.btnContinue.TabIndex = 3;
            this.btnContinue.Text = "Continue ->";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Visible = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // layoutOptions
            // 
            this.layoutOptions.ColumnCount = 4;
            this.layoutOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutOptions.Controls.Add(this.lbOptions, 1, 0);
            this.layoutOptions.Controls.Add(this.lbLiteDetails, 1, 4);
            this.layoutOptions.Controls.Add(this.btnBackFromOptions, 1, 8);
            this.layoutOptions.Controls.Add(this.checkBox3, 2, 5);
            this.layoutOptions.Controls.Add(this.label3, 1, 5);
            this.layoutOptions.Controls.Add(this.choiceSaveSeparateLite, 2, 2);
            this.layoutOptions.Controls.Add(this.choiceSaveAsLite, 2, 3);
            this.layoutOptions.Controls.Add(this.lbSaveSeparateLite, 1, 2);
            this.layoutOptions.Controls.Add(this.lbSaveAsLite, 1, 3);
            this.layoutOptions.Controls.Add(this.choiceSaveNoSeparateLite, 2, 1);
            this.layoutOptions.Controls.Add(this.lbSaveNoSeparateLite, 1, 1);
            this.layoutOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutOptions.Location = new System.Drawing.Point(0, 0);
            this.layoutOptions.Margin = new System.Windows.Forms.Padding(0);
            this.layoutOptions.Name = "layoutOptions";
            this.layoutOptions.RowCount = 9;
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutOptions.Size = new System.Drawing.Size(353, 188);
            this.layoutOptions.TabIndex = 0;
            this.layoutOptions.Visible = false;
            // 
            // lbOptions
            // 
            this.lbOptions.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbOptions.AutoSize = true;
            this.layoutOptions.SetColumnSpan(this.lbOptions, 2);
            this.lbOptions.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbOptions.Location = new System.Drawing.Point(155, 5);
            this.lbOptions.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this.lbOptions.Name = "lbOptions";
            this.lbOptions.Size = new System.Drawing.Size(43, 13);
            this.lbOptions.TabIndex = 0;
            this.lbOptions.Text = "Options";
            // 
            // btnBackFromOptions
            // 
            this.btnBackFromOptions.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBackFromOptions.Location = new System.Drawing.Point(128, 162);
            this.btnBackFromOptions.Name = "btnBackFromOptions";
            this.btnBackFromOptions.Size = new System.Drawing.Size(75, 23);
            this.btnBackFromOptions.TabIndex = 6;
            this.btnBackFromOptions.Text = "<- Back";
            this.btnBackFromOptions.UseVisualStyleBackColor = true;
            this.btnBackFromOptions.Click += new System.EventHandler(this.btnBackFromOptions_Click);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox3.Location = new System.Drawing.Point(315, 135);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(15, 14);
            this.checkBox3.TabIndex = 5;
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.Visible = false;
            // 
            // lbSaveSeparateLite
            // 
            this.lbSaveSeparateLite.AutoSize = true;
            this.lbSaveSeparateLite.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSaveSeparateLite.Location = new System.Drawing.Point(23, 50);
            this.lbSaveSeparateLite.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.lbSaveSeparateLite.Name = "lbSaveSeparateLite";
            this.lbSaveSeparateLite.Size = new System.Drawing.Size(286, 13);
            this.lbSaveSeparateLite.TabIndex = 2;
            this.lbSaveSeparateLite.Text = "Generate a separate lightweight file. (\'*-lite.*\')\r\n";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(23, 136);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(286, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // panelNavButtons
            // 
            this.panelNavButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panelNavButtons.AutoSize = true;
            this.panelNavButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelNavButtons.Controls.Add(this.btnBack);
            this.panelNavButtons.Controls.Add(this.btnOptions);
            this.panelNavButtons.Location = new System.Drawing.Point(95, 159);
            this.panelNavButtons.Margin = new System.Windows.Forms.Padding(0);
            this.panelNavButtons.Name = "panelNavButtons";
            this.panelNavButtons.Size = new System.Drawing.Size(162, 29);
            this.panelNavButtons.TabIndex = 1;
            // 
            // btnOptions
            // 
            this.btnOptions.Location = new System.Drawing.Point(84, 3);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(75, 23);
            this.btnOptions.TabIndex = 4;
            this.btnOptions.Text = "Options ->";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // lbSaveAsLite
            // 
            this.lbSaveAsLite.AutoSize = true;
            this.lbSaveAsLite.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSaveAsLite.Location = new System.Drawing.Point(23, 70);
            this.lbSaveAsLite.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.lbSaveAsLite.Name = "lbSaveAsLite";
            this.lbSaveAsLite.Size = new System.Drawing.Size(286, 13);
            this.lbSaveAsLite.TabIndex = 3;
            this.lbSaveAsLite.Text = "Save as lightweight file.";
            // 
            // lbLiteDetails
            // 
            this.lbLiteDetails.AutoSize = true;
            this.lbLiteDetails.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbLiteDetails.Location = new System.Drawing.Point(23, 90);
            this.lbLiteDetails.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.lbLiteDetails.Name = "lbLiteDetails";
            this.lbLiteDetails.Size = new System.Drawing.Size(272, 39);
            this.lbLiteDetails.TabIndex = 4;
            this.lbLiteDetails.Text = "This smaller file will be loaded in some situations where meaningless info are not" +
    " needed making it faster to load.\r\n*This options is not available for all format" +
    "s.";
            // 
            // choiceSaveSeparateLite
            // 
            this.choiceSaveSeparateLite.AutoSize = true;
            this.choiceSaveSeparateLite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.choiceSaveSeparateLite.Checked = true;
            this.choiceSaveSeparateLite.Location = new System.Drawing.Point(315, 49);
            this.choiceSaveSeparateLite.Name = "choiceSaveSeparateLite";
            this.choiceSaveSeparateLite.Size = new System.Drawing.Size(14, 13);
            this.choiceSaveSeparateLite.TabIndex = 2;
            this.choiceSaveSeparateLite.TabStop = true;
            this.choiceSaveSeparateLite.UseVisualStyleBackColor = true;
            // 
            // choiceSaveAsLite
            // 
            this.choiceSaveAsLite.AutoSize = true;
            this.choiceSaveAsLite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.choiceSaveAsLite.Location = new System.Drawing.Point(315, 69);
            this.choiceSaveAsLite.Name = "choiceSaveAsLite";
            this.choiceSaveAsLite.Size = new System.Drawing.Size(14, 13);
            this.choiceSaveAsLite.TabIndex = 3;
            this.choiceSaveAsLite.UseVisualStyleBackColor = true;
            // 
            // lbSaveNoSeparateLite
            // 
            this.lbSaveNoSeparateLite.AutoSize = true;
            this.lbSaveNoSeparateLite.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSaveNoSeparateLite.Location = new System.Drawing.Point(23, 30);
            this.lbSaveNoSeparateLite.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.lbSaveNoSeparateLite.Name = "lbSaveNoSeparateLite";
            this.lbSaveNoSeparateLite.Size = new System.Drawing.Size(286, 13);
            this.lbSaveNoSeparateLite.TabIndex = 1;
            this.lbSaveNoSeparateLite.Text = "Don\'t generate a separate lightweight file.";
            // 
            // choiceSaveNoSeparateLite
            // 
            this.choiceSaveNoSeparateLite.AutoSize = true;
            this.choiceSaveNoSeparateLite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.choiceSaveNoSeparateLite.Location = new System.Drawing.Point(315, 29);
            this.choiceSaveNoSeparateLite.Name = "choiceSaveNoSeparateLite";
            this.choiceSaveNoSeparateLite.Size = new System.Drawing.Size(14, 13);
            this.choiceSaveNoSeparateLite.TabIndex = 1;
            this.choiceSaveNoSeparateLite.TabStop = true;
            this.choiceSaveNoSeparateLite.UseVisualStyleBackColor = true;
            // 
            // ContentIndexManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 261);
            this.Controls.Add(this.layoutRoot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContentIndexManagerForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Content Index Manager";
            this.layoutWhatToDo.ResumeLayout(false);
            this.layoutWhatToDo.PerformLayout();
            this.layoutRoot.ResumeLayout(false);
            this.layoutRoot.PerformLayout();
            this.panelTasks.ResumeLayout(false);
            this.layoutMain.ResumeLayout(false);
            this.layoutMain.PerformLayout();
            this.layoutPath.ResumeLayout(false);
            this.layoutPath.PerformLayout();
            this.layoutOptions.ResumeLayout(false);
            this.layoutOptions.PerformLayout();
            this.panelNavButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
