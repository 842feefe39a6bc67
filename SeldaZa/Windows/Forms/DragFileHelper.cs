/*
 * Lets a control take files dragged onto it, filtered by extension. DragEnter and DragOver show
 * the Copy cursor only while at least one dragged file passes the filter, and DragDrop raises Drop
 * with just the passing files. Dispose unhooks the three handlers but leaves AllowDrop on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    public class DragFileHelperDropEventArgs : EventArgs
    {
        public DragFileHelperDropEventArgs(string[] files)
        {
            Files = files;
        }

        /// <summary>The dropped files whose extension is accepted.</summary>
        public string[] Files { get; }
    }

    /// <summary>
    /// Accepts files dragged from the file manager onto a control, keeping only the given
    /// extensions (all files when none are given), and raises <see cref="Drop"/> with them.
    /// </summary>
    public class DragFileHelper : IDisposable
    {
        private readonly Control control;
        private readonly string[] extensions;

        public DragFileHelper(Control control, params string[] extensions)
        {
            this.control = control ?? throw new ArgumentNullException(nameof(control));
            // A null or empty list accepts every file. Entries are compared with
            // Path.GetExtension, which keeps the dot, so ".png" matches "a.PNG" while "png"
            // matches nothing.
            this.extensions = extensions ?? new string[0];
            control.AllowDrop = true;
            // One handler serves both events, so the cursor is set on entry and checked again
            // while moving.
            control.DragEnter += Control_DragOver;
            control.DragOver += Control_DragOver;
            control.DragDrop += Control_DragDrop;
        }

        public event EventHandler<DragFileHelperDropEventArgs> Drop;

        private string[] GetAcceptedFiles(IDataObject data)
        {
            if (data == null || !data.GetDataPresent(DataFormats.FileDrop))
            {
                return new string[0];
            }
            // A FileDrop payload that is not a string array counts as no files.
            var files = data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
            return files.Where(file => extensions.Length == 0
                || extensions.Any(ext => string.Equals(Path.GetExtension(file), ext, StringComparison.OrdinalIgnoreCase))).ToArray();
        }

        private void Control_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = GetAcceptedFiles(e.Data).Length > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Control_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = GetAcceptedFiles(e.Data);
            // When every file is filtered out, Drop is not raised; the cursor showed None in that
            // case anyway.
            if (files.Length > 0)
            {
                Drop?.Invoke(this, new DragFileHelperDropEventArgs(files));
            }
        }

        public void Dispose()
        {
            control.DragEnter -= Control_DragOver;
            control.DragOver -= Control_DragOver;
            control.DragDrop -= Control_DragDrop;
        }
    }
}
