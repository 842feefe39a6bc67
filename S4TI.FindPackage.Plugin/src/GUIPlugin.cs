using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SeldaZa.Utils;

namespace S4TI.FindPackage
{
    /// <summary>
    /// The host's entry to the Find Package window. Localizations holds the labels keyed
    /// "MainForm.text", "searchBar.&lt;control&gt;.text" and "rtbOutput.contextmenu" ('|'-separated),
    /// plus the texts the window reads itself ("LastSearch", "Found", "Root").
    /// </summary>
    public class GUIPlugin
    {
        public Dictionary<string, string> Localizations { get; set; }

        /// <summary>
        /// All search state is shared, so only one window is kept: an open one is brought to front
        /// and allowMultiple is ignored.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, bool showModal = true, bool allowMultiple = false)
        {
            var openForm = Application.OpenForms.OfType<global::FindPackage.MainForm>().FirstOrDefault();

            if (openForm != null)
            {
                openForm.BringToFront();

                // None tells the caller no new window was shown.
                return DialogResult.None;
            }

            global::FindPackage.AppMain.Localizations = Localizations;
            // A new window opens on the TGI panel, whatever mode the last window was left in.
            global::FindPackage.AppMain.SearchMode = global::FindPackage.SearchMode.TGI;

            var form = new global::FindPackage.MainForm()
            {
                ShowIcon = false,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent
            };

            ApplyLocalizations(form);

            if (showModal)
                return form.ShowDialog(owner);

            form.Show(owner);

            return DialogResult.None;
        }

        private void ApplyLocalizations(Form form)
        {
            var searchBar = form.Controls.Find("searchBar", true).FirstOrDefault();

            foreach (var item in global::FindPackage.AppMain.Localizations)
            {
                if (item.Value == null)
                    continue;

                if (item.Key == "MainForm.text")
                {
                    form.Text = item.Value;
                }
                else if (item.Key == "rtbOutput.contextmenu")
                {
                    if (form.Controls.Find("rtbOutput", true).FirstOrDefault() is TextBoxBase rtbOutput)
                        RTBContextMenuGenerator.UpdateLocale(rtbOutput, item.Value.Split('|'));
                }
                else if (searchBar != null && item.Key.StartsWith("searchBar.") && item.Key.EndsWith(".text"))
                {
                    var name = item.Key.Substring(10, item.Key.Length - 15);
                    var control = searchBar.Controls.Find(name, true).FirstOrDefault();

                    if (control != null)
                        control.Text = item.Value;
                }
            }
        }
    }
}
