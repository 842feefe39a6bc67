namespace Sims4TrayImporter.Dialogs
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabStrip = new System.Windows.Forms.ToolStrip();
            this.btnStripSave = new System.Windows.Forms.ToolStripButton();
            this.lbStripState = new System.Windows.Forms.ToolStripLabel();
            this.viewContainer = new System.Windows.Forms.Panel();
            this.tabStripContainer = new System.Windows.Forms.Panel();
            this.rootLayout = new System.Windows.Forms.Panel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabStrip.SuspendLayout();
            this.tabStripContainer.SuspendLayout();
            this.rootLayout.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip
            // 
            this.tabStrip.AutoSize = false;
            this.tabStrip.BackColor = System.Drawing.Color.White;
            this.tabStrip.CanOverflow = false;
            this.tabStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
            this.tabStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.btnStripSave,
            this.lbStripState} );
            this.tabStrip.Location = new System.Drawing.Point( 10, 0 );
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Padding = new System.Windows.Forms.Padding( 0 );
            this.tabStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tabStrip.Size = new System.Drawing.Size( 614, 34 );
            this.tabStrip.TabIndex = 0;
            // 
            // btnStripSave
            // 
            this.btnStripSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnStripSave.AutoToolTip = false;
            this.btnStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnStripSave.Enabled = false;
            this.btnStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStripSave.Name = "btnStripSave";
            this.btnStripSave.Padding = new System.Windows.Forms.Padding( 8, 0, 8, 0 );
            this.btnStripSave.Size = new System.Drawing.Size( 51, 31 );
            this.btnStripSave.Tag = "RIGHT|BTN";
            this.btnStripSave.Text = "Save";
            this.btnStripSave.Click += new System.EventHandler( this.BtnStripSave_Click );
            // 
            // lbStripState
            // 
            this.lbStripState.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lbStripState.Name = "lbStripState";
            this.lbStripState.Size = new System.Drawing.Size( 42, 31 );
            this.lbStripState.Tag = "RIGHT";
            this.lbStripState.Text = "Saving";
            this.lbStripState.Visible = false;
            // 
            // viewContainer
            // 
            this.viewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewContainer.Location = new System.Drawing.Point( 0, 34 );
            this.viewContainer.Name = "viewContainer";
            this.viewContainer.Padding = new System.Windows.Forms.Padding( 14, 10, 14, 20 );
            this.viewContainer.Size = new System.Drawing.Size( 634, 427 );
            this.viewContainer.TabIndex = 2;
            // 
            // tabStripContainer
            // 
            this.tabStripContainer.AutoSize = true;
            this.tabStripContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabStripContainer.Controls.Add( this.tabStrip );
            this.tabStripContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabStripContainer.Location = new System.Drawing.Point( 0, 0 );
            this.tabStripContainer.Name = "tabStripContainer";
            this.tabStripContainer.Padding = new System.Windows.Forms.Padding( 10, 0, 10, 0 );
            this.tabStripContainer.Size = new System.Drawing.Size( 634, 34 );
            this.tabStripContainer.TabIndex = 3;
            // 
            // rootLayout
            // 
            this.rootLayout.Controls.Add( this.viewContainer );
            this.rootLayout.Controls.Add( this.tabStripContainer );
            this.rootLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootLayout.Location = new System.Drawing.Point( 0, 0 );
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.Size = new System.Drawing.Size( 634, 461 );
            this.rootLayout.TabIndex = 0;
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.Orange;
            this.statusStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1} );
            this.statusStrip.Location = new System.Drawing.Point( 0, 428 );
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size( 619, 22 );
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            this.statusStrip.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel1.Margin = new System.Windows.Forms.Padding( 0 );
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size( 604, 22 );
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "No result";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size( 634, 461 );
            this.Controls.Add( this.rootLayout );
            this.Controls.Add( this.statusStrip );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.tabStrip.ResumeLayout( false );
            this.tabStrip.PerformLayout();
            this.tabStripContainer.ResumeLayout( false );
            this.rootLayout.ResumeLayout( false );
            this.rootLayout.PerformLayout();
            this.statusStrip.ResumeLayout( false );
            this.statusStrip.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tabStrip;
        private System.Windows.Forms.Panel viewContainer;
        private System.Windows.Forms.Panel tabStripContainer;
        private System.Windows.Forms.ToolStripLabel lbStripState;
        private System.Windows.Forms.ToolStripButton btnStripSave;
        private System.Windows.Forms.Panel rootLayout;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
