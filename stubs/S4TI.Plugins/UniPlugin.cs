// Stand-in for the optional UniPlugin module (S4TI.UniPlugin.dll, not in the repository, not
// served anywhere): the members 012's UniPluginForm uses. The app looks for the real module by
// name (".UniPlugin.UniPlugin, S4TI.UniPlugin"); this copy is built into the app and is not found
// that way, so Tools > UniPlugin stays hidden as without the module. CreateDoc writes a plain
// HTML summary of the item (name, type, creator, description) for the {$content} of
// uniPlugin-6.html.
using System.Net;
using System.Text;
using Sims4.UserData;

namespace Sims4TrayImporter.UniPlugin
{
    internal class UniPlugin
    {
        public bool MooEnabled { get; set; }
        public bool NoCC { get; set; }
        public bool UseTableFormat { get; set; }
        public bool ChangeFontColor { get; set; }
        public bool JustifyText { get; set; }
        public int PacksDisplayMode { get; set; }
        public int PacksDisplaySize { get; set; }
        public bool IsTeamMember => false;

        public string CreateDoc(TrayItem trayItem)
        {
            var m = trayItem?.Metadata;
            if (m == null)
            {
                return "";
            }
            var rows = new[]
            {
                new[] { "Name", m.Name },
                new[] { "Type", m.Type.ToString() },
                new[] { "Creator", string.IsNullOrWhiteSpace(m.ModifierName) ? m.CreatorName : m.ModifierName },
                new[] { "Description", m.Description },
            };
            var style = (JustifyText ? "text-align:justify;" : "") + (ChangeFontColor ? "color:#1f4e79;" : "");
            var sb = new StringBuilder();
            sb.Append(UseTableFormat ? "<table style=\"" + style + "\">" : "<div style=\"" + style + "\">");
            foreach (var row in rows)
            {
                var value = WebUtility.HtmlEncode(row[1] ?? "");
                sb.Append(UseTableFormat
                    ? "<tr><th>" + row[0] + "</th><td>" + value + "</td></tr>"
                    : "<p><b>" + row[0] + ":</b> " + value + "</p>");
            }
            sb.Append(UseTableFormat ? "</table>" : "</div>");
            return sb.ToString();
        }
    }
}
