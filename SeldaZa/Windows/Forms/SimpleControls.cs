using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>A SplitContainer whose splitter bar is painted in <see cref="SplitterColor"/>.</summary>
    public class SplitContainerEx : SplitContainer
    {
        private Color splitterColor = Color.Empty;

        public SplitContainerEx()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SplitterMoved += (s, e) => Invalidate();
        }

        public Color SplitterColor
        {
            get => splitterColor;
            set
            {
                splitterColor = value;
                Invalidate();
            }
        }

        private bool ShouldSerializeSplitterColor() => !splitterColor.IsEmpty;

        private void ResetSplitterColor() => SplitterColor = Color.Empty;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!splitterColor.IsEmpty)
            {
                using (var brush = new SolidBrush(splitterColor))
                {
                    e.Graphics.FillRectangle(brush, SplitterRectangle);
                }
            }
        }
    }

    /// <summary>The rich text box of the library's forms.</summary>
    public class RichTextBoxEx : RichTextBox
    {
    }

    /// <summary>A TreeView with the Explorer look on Windows.</summary>
    public class TreeViewAero : TreeView
    {
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            NativeMethods.SetExplorerTheme(Handle);
        }
    }

    /// <summary>A check box that expands (checked) or collapses a part of a form.</summary>
    public class ExpandButton : CheckBox
    {
    }

    /// <summary>A PictureBox that scales its image with high-quality bicubic interpolation.</summary>
    public class PictureBoxHQ : PictureBox
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            base.OnPaint(pe);
        }
    }

    /// <summary>A tool strip button of the status strip.</summary>
    [ToolboxItem(false)]
    public class StatusStripButton : ToolStripButton
    {
    }

    /// <summary>A tool strip combo box of the library's strips.</summary>
    public class ToolStripComboBoxAero : ToolStripComboBox
    {
    }
}
