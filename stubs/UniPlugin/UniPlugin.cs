// Stand-in for the optional UniPlugin module (S4TI.UniPlugin.dll, an outside plug-in for sharing an item
// on L'UniverSims; not in the repository, not served anywhere): only the members the app's UniPluginForm uses.
// CreateDoc writes an HTML summary of the item from its own metadata (name, type, creator, description,
// the household's sims or the lot/room figures) for the {$content} of uniPlugin-6.html; labels reuse the
// form's own French wording. The pack options (PacksDisplayMode/Size) need the game's pack data, which
// the module would bring: they are kept but not used. IsTeamMember: no site account here, so false.
using System.Collections.Generic;
using System.Net;
using System.Text;
using Sims4.UserData;
using DRASANEX.Sims4.Network.Consts;

namespace Sims4TrayImporter.UniPlugin
{
    public class UniPlugin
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
            var rows = new List<string[]>
            {
                new[] { "Nom", m.Name },
                new[] { "Type", m.Type == ExchangeItemTypes.Household ? "Foyer" : m.Type == ExchangeItemTypes.Blueprint ? "Terrain" : m.Type == ExchangeItemTypes.Room ? "Pièce" : m.Type.ToString() },
                new[] { "Créateur", string.IsNullOrWhiteSpace(m.ModifierName) ? m.CreatorName : m.ModifierName },
            };
            var sims = m.Metadata?.HhMetadata?.SimData;
            if (sims != null && sims.Length > 0)
            {
                var names = new List<string>();
                foreach (var sim in sims)
                {
                    names.Add((sim.FirstName + " " + sim.LastName).Trim() + " (" + sim.Age + ", " + sim.Gender + ")");
                }
                rows.Add(new[] { "Sims", string.Join("\n", names) });
            }
            var bp = m.Metadata?.BpMetadata;
            if (bp != null)
            {
                rows.Add(new[] { "Taille", bp.SizeX + " x " + bp.SizeZ });
                rows.Add(new[] { "Chambres / salles de bain", bp.NumBedrooms + " / " + bp.NumBathrooms });
                rows.Add(new[] { "Valeur", "§" + bp.PriceValue });
            }
            var ro = m.Metadata?.RoMetadata;
            if (ro != null)
            {
                rows.Add(new[] { "Taille", ro.SizeX + " x " + ro.SizeZ });
                rows.Add(new[] { "Valeur", "§" + ro.PriceValue });
            }
            rows.Add(new[] { "Description", m.Description });
            if (NoCC)
            {
                rows.Add(new[] { "CC", "Pas de contenu personnalisé" });
            }
            if (MooEnabled)
            {
                rows.Add(new[] { "MOO", "Utilise « bb.MoveObjects on »" });
            }

            var style = (JustifyText ? "text-align:justify;" : "") + (ChangeFontColor ? "color:#1f4e79;" : "");
            var sb = new StringBuilder();
            sb.Append(UseTableFormat ? "<table style=\"" + style + "\">" : "<div style=\"" + style + "\">");
            foreach (var row in rows)
            {
                var value = WebUtility.HtmlEncode(row[1] ?? "").Replace("\r\n", "\n").Replace("\n", "<br />");
                sb.Append(UseTableFormat
                    ? "<tr><th>" + row[0] + "</th><td>" + value + "</td></tr>"
                    : "<p><b>" + row[0] + " :</b> " + value + "</p>");
            }
            sb.Append(UseTableFormat ? "</table>" : "</div>");
            return sb.ToString();
        }
    }
}
