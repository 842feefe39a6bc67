/*
 * Holds custom-content details (resource key, file and object names, category, type, creator and
 * collection choices, links and thumbnails), passes this object to a modal editor form, and gives
 * the path of an XML store file under the common application data folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.ResourceKeys;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    internal class CCInfoEditorDialog
    {
	    public ResourceKey Key { get; set; }
	    public string FileName { get; set; }
	    public string ObjectName { get; set; }
	    public string Name { get; set; }
	    public string ObjectCategory { get; set; }
	    public string ObjectType { get; set; }
	    public string CollectionName { get; set; }
	    public string CreatorName { get; set; }
	    public List<CCCreatorInfo> Creators { get; set; }
	    public List<CCCollectionInfo> Collections { get; set; }
	    public CCCollectionInfo Collection { get; set; }
	    public CCCreatorInfo Creator { get; set; }
	    public IList<Uri> Urls { get; set; }
	    public IList<Image> Thumbnails { get; set; }

	    public DialogResult ShowDialog(IWin32Window owner)
        {
            using (CCInfoEditorForm editor = new CCInfoEditorForm(this))
            {
	            // The SnapController wraps the editor only while the modal call runs, and it is
	            // disposed before the form once ShowDialog returns.
	            using (new SnapController(editor))
	            {
					return editor.ShowDialog(owner);
				}
            }
        }

        /// <summary>
        /// Joins the fixed file name to ApplicationHelper.CommonAppDataPath; this method does not
        /// create or check the file.
        /// </summary>
        public static string GetStorePath()
        {
            return Path.Combine(ApplicationHelper.CommonAppDataPath, "ccinfo_store.xml");
        }
    }
}
