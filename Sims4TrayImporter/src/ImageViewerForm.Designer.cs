namespace Sims4TrayImporter
{
    partial class ImageViewerForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.imageViewer1 = new SeldaZa.Windows.Forms.ImageViewer();
            this.SuspendLayout();
            // 
            // imageViewer1
            // 
            this.imageViewer1.AllowBrowse = true;
            this.imageViewer1.AllowInfoPanel = false;
            this.imageViewer1.AllowRotation = false;
            this.imageViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageViewer1.FileName = "Sans-nom";
            this.imageViewer1.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.imageViewer1.LocalizationStrings = null;
            this.imageViewer1.Location = new System.Drawing.Point(0, 0);
            this.imageViewer1.Name = "imageViewer1";
            this.imageViewer1.ShowInfoPanel = false;
            this.imageViewer1.Size = new System.Drawing.Size(645, 519);
            this.imageViewer1.TabIndex = 0;
            this.imageViewer1.WorkspaceBackColor = System.Drawing.SystemColors.ScrollBar;
            // 
            // ImageViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 519);
            this.Controls.Add(this.imageViewer1);
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "ImageViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Image Viewer";
            this.ResumeLayout(false);
        }

        private SeldaZa.Windows.Forms.ImageViewer imageViewer1;
    }
}
