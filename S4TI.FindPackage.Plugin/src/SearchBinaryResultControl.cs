/*
 * Shows binary-search hits as a tree of folder, package file and matching resource entries, and
 * when an entry is selected it extracts that resource and highlights the matched bytes in a hex
 * view. The properties turn the header inputs into search settings: a folder under the install
 * directory, a filename pattern, and optional type and group filters. Initialize replaces the
 * designer's fixed folder list with folders found on disk, and results are added with AddItems,
 * which can be wrapped in BeginUpdate and EndUpdate. Node Tag values carry what the selection
 * handler needs: file nodes hold the package path and entry nodes hold the BINARYEntry.
 */
using System;
using System.IO;
using SeldaZa.Drawing;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;

using Sims4.GameData;
using Sims4.GameInfo;


namespace FindPackage
{
    internal partial class SearchBinaryResultControl : UserControl
    {
        /// <summary>
        /// Right-click menu for the tree with a single Copy item, whose enabled state is refreshed
        /// on each popup.
        /// </summary>
        private ContextMenu treeMenu;

        #region Initialization

        /// <summary>
        /// Set on the first Initialize call, even when the game is not installed, so the folder
        /// scan never runs twice.
        /// </summary>
        private bool initialized;

        public SearchBinaryResultControl()
        {
            InitializeComponent();

            // If the monospace font cannot be built, the exception is swallowed and the designer
            // fonts stay in place.
            try
            {
                this.treeViewAero1.Font = FontCache.Monospace(this.treeViewAero1.Font.Size.Larger(1f), size_factor: 1f);
                this.richTextBoxEx1.Font = FontCache.Monospace(this.richTextBoxEx1.Font.Size.Larger(1f), size_factor: 1f);
            }
            catch { }

            this.treeMenu = new ContextMenu(new MenuItem[] { new MenuItem("Copy", miCopy_Click) });
            this.treeMenu.Popup += TreeMenu_Popup;

            this.treeViewAero1.ContextMenu = this.treeMenu;
        }

        private void TreeMenu_Popup(object sender, EventArgs e)
        {
            // Copy is enabled only while a node is selected, so miCopy_Click normally has text to
            // copy.
            if (this.treeViewAero1.SelectedNode != null)
            {
                this.treeMenu.MenuItems[0].Enabled = true;
                return;
            }

            this.treeMenu.MenuItems[0].Enabled = false;
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            if (this.treeViewAero1.SelectedNode != null)
            {
                Clipboard.SetText(this.treeViewAero1.SelectedNode.Text);
            }
        }

        #endregion

        #region Properties

        public string SearchPath
        {
            get
            {
                // The selected combo item is a path relative to the install folder, such as
                // "Data\Client", or the "*" entry added by Initialize.
                return Path.Combine(GameInstallation.InstallDir, this.chSource.SelectedItem as string);
            }
        }

        public string FilenamePattern
        {
            get
            {
                return this.txFilePattern.Text;
            }
        }

        public uint? FilterType
        {
            get
            {
                // Null means no type filter: empty, unparsable and zero input all give null, so
                // zero cannot be used as a filter value.
                return ReadValue(this.txFilterType);
            }
        }

        public uint? FilterGroup
        {
            get
            {
                return ReadValue(this.txFilterGroup);
            }
        }

        #endregion

        public void Initialize()
        {
            if (!this.initialized)
            {
                this.initialized = true;
                // When the game is not installed, the designer's two fixed folder choices stay in
                // the combo.
                if (GameInstallation.IsInstalled)
                {
                    HashSet<string> folders = new HashSet<string>();
                    // The wildcard entry is added first, and the set collapses folders that hold
                    // several matching packages into one entry.
                    folders.Add("*");

                    int c = 0;

                    foreach (string packageFile in Directory.EnumerateFiles(GameInstallation.InstallDir, "Client*Build?.package", SearchOption.AllDirectories))
                    {
                        // Cuts the install folder and the separators off the file's folder. For
                        // example, with install "C:\Game" and file
                        // "C:\Game\Data\Client\ClientFullBuild0.package" this gives "Data\Client".
                        string dir = Path.GetDirectoryName(packageFile).Substring(GameInstallation.InstallDir.TrimEnd('/', '\\').Length).Trim('/', '\\');

                        folders.Add(dir);
                        c++;
                        // The limit counts matching files, not distinct folders, so the scan of a
                        // large install stays bounded.
                        if (c >= 100)
                        {
                            break;
                        }
                    }

                    this.chSource.Items.Clear();
                    this.chSource.Items.AddRange(folders.ToArray());

                    this.chSource.SelectedIndex = 0;
                }
            }
        }

        public void BeginUpdate()
        {
            // Suspends tree redraw until EndUpdate, so a large batch passed to AddItems paints
            // only once.
            this.treeViewAero1.BeginUpdate();
        }

        public void EndUpdate()
        {
            this.treeViewAero1.EndUpdate();
        }

        public void ClearItems()
        {
            this.treeViewAero1.Nodes.Clear();
            // The hex view is not cleared here; it keeps the last loaded resource until another
            // node is selected.
            this.richTextBoxEx1.Clear();
        }

        public void AddItems(params SearchResultBINARYEntry[] items)
        {
            AddItems((IEnumerable<SearchResultBINARYEntry>)items);
        }

        public void AddItems(IEnumerable<SearchResultBINARYEntry> items)
        {
            string installDir = GameInstallation.InstallDir.TrimEnd('/', '\\');
            string modsDir = GameInstallation.UserDataModsDir.TrimEnd('/', '\\');

            foreach (var item in items)
            {
                string fullPath = item.PathReference.FullPath;

                string tag;

                // The root label is the file's folder relative to the install or mods folder; for
                // example, "C:\Game\Data\Client\ClientFullBuild0.package" under install "C:\Game"
                // gives "Data\Client". Files outside both folders use their reference's base path.
                if (fullPath.StartsWith(installDir))
                {
                    tag = Path.GetDirectoryName(fullPath).Substring(installDir.Length).Trim('/', '\\');
                }
                else if (fullPath.StartsWith(modsDir))
                {
                    tag = Path.GetDirectoryName(fullPath).Substring(modsDir.Length).Trim('/', '\\');
                }
                else
                {
                    tag = item.PathReference.BasePath.TrimEnd('/', '\\');
                }

                bool rootAdded;

                // The string indexer looks nodes up by Name, which is set to the label, so results
                // from the same folder share one root.
                TreeNode nodeRoot = this.treeViewAero1.Nodes[tag];
                if (nodeRoot == null)
                {
                    // Tag holds the folder of the first file that created this root.
                    nodeRoot = new TreeNode(tag) { Name = tag, Tag = Path.GetDirectoryName(fullPath) };
                    rootAdded = true;
                }
                else
                {
                    rootAdded = false;
                }

                string packageFileName = Path.GetFileNameWithoutExtension(fullPath);

                // File nodes are keyed by name without extension, so repeated results for the same
                // package add entries under one node.
                TreeNode nodeFile = nodeRoot.Nodes[packageFileName];
                if (nodeFile == null)
                {
                    nodeFile = new TreeNode(packageFileName) { Name = packageFileName, Tag = fullPath };
                    nodeRoot.Nodes.Add(nodeFile);
                }

                foreach (BINARYEntry entry in item.Entries)
                {
                    // Shows type, group and a 64-bit instance built with the high half from
                    // mInstanceEx; for example, mInstanceEx 0x1 and mInstance 0x2 give
                    // 0x0000000100000002. The offset appears in hex and decimal.
                    string txt = string.Format("0x{0:X8}:0x{1:X8}:0x{2:X16}, offset: 0x{3:X4} ({3})",
                        entry.IndexEntry.mType,
                        entry.IndexEntry.mGroup,
                        ((ulong)entry.IndexEntry.mInstanceEx << 32) | entry.IndexEntry.mInstance,
                        entry.Position
                    );

                    nodeFile.Nodes.Add(new TreeNode(txt) { Name = entry.IndexEntry.ToString(), Tag = entry });
                }

                // A new root joins the tree only after its children have been filled in.
                if (rootAdded)
                {
                    this.treeViewAero1.Nodes.Add(nodeRoot);
                }
            }

            // Only the first root is expanded; the others stay collapsed.
            if (this.treeViewAero1.Nodes.Count > 0) this.treeViewAero1.Nodes[0].ExpandAll();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Only the folder and pattern are reset; the type and group filters keep their text.
            this.chSource.SelectedIndex = 0;
            this.txFilePattern.Text = "Client*Build?.package";
        }

        private void treeViewAero1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only entry nodes carry a BINARYEntry tag, and their parent is a file node whose Tag
            // is the package's full path.
            if (e.Node.Tag is BINARYEntry)
            {
                string packageFilePath = e.Node.Parent.Tag as string;

                BINARYEntry entry = (BINARYEntry)e.Node.Tag;

                // The resource is copied into memory so the hex view can keep showing it after the
                // package is closed.
                MemoryStream stream = new MemoryStream();
                using (Package package = Package.Open(packageFilePath))
                {
                    package.ExtractResource(entry.IndexEntry, stream, raw: false);
                }
                this.hexBox1.Load(stream);
                // Highlights the matched range from Position to Position plus Length in the
                // extracted resource.
                this.hexBox1.Select(entry.Position + entry.Length, entry.Position, true);
            }
            else
            {
                // Selecting a folder or file node empties both views.
                this.richTextBoxEx1.Clear();
                this.hexBox1.Clear();
            }
        }

        private uint? ReadValue(TextBox textBox)
        {
            string txt = textBox.Text;

            // Only a lowercase "0x" prefix is read as hex; for example, "0x1A" and "26" both give
            // 26, while "0X1A" fails the decimal parse and gives null.
            if (txt.StartsWith("0x"))
            {
                uint value;
                if (uint.TryParse(txt.Substring(2), NumberStyles.HexNumber, null, out value))
                {
                    if (value != 0)
                    {
                        return value;
                    }
                }
            }
            else
            {
                uint value;
                if (uint.TryParse(txt, out value))
                {
                    if (value != 0)
                    {
                        return value;
                    }
                }
            }

            return null;
        }
    }
}
