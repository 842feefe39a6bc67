/*
 * Fills a trait's name, text hashes and icon key from one of two data forms: XML display info for
 * sim traits and aspirations, and a SimData stream for lot traits. ReadTraitData picks the
 * overload by trait kind and caches the trait afterwards. Each field is written only when its
 * value is present and parses, so earlier values, such as those set by PatchExclusiveTraits,
 * survive.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.GameData.Resources;
using System;
using System.IO;
using System.Xml.Linq;

namespace Sims4TrayImporter.TraitData
{
    public partial class TraitManager
    {
        /// <summary>
        /// Reads the XML form of a sim trait's display info: the same fields as the stream
        /// overload, each taken from the element of that column's name ("data_value" attribute).
        /// </summary>
        private void ReadSimTraitData(BaseTraitModel trait, XElement traitData)
        {
            if (traitData != null)
            {
                // A missing element or attribute gives null, which the parsers below reject, so
                // that field stays unchanged.
                string Value(string column) => traitData.GetElement(column)?.GetAttributeValue("data_value");

                // Only an untyped trait is reclassified, and only when both aspiration columns are
                // present.
                if (trait.Type == TraitType.Invalid && Value("display_text") != null && Value("description_text") != null)
                {
                    trait.Type = TraitType.Aspiration;
                }
                // Unlike the stream overload, trait_type is read here whatever the trait's type.
                if (IntegerParsers.TryParseUInt64(Value("trait_type"), out ulong type))
                {
                    trait.type = type;
                }

                bool aspiration = trait.Type == TraitType.Aspiration;
                if (!aspiration)
                {
                    // Aspirations keep their existing name; other traits take the root element's
                    // name attribute.
                    trait.Name = traitData.GetAttributeValue("name");
                }
                if (IntegerParsers.TryParseUInt32(aspiration ? Value("display_text") ?? Value("display_name") : Value("display_name"), out uint title))
                {
                    trait.DisplayNameHash = title;
                }
                if (IntegerParsers.TryParseUInt32(aspiration ? Value("description_text") ?? Value("trait_description") : Value("trait_description") ?? Value("trait_origin_description"), out uint desc))
                {
                    trait.DescriptionHash = desc;
                }
                // The first element present wins; if its value fails to parse, the later
                // candidates are not tried.
                if (ResourceKey.TryParse(Value("icon") ?? Value("icon_hires") ?? Value("cas_selected_icon"), out ResourceKey key))
                {
                    trait.ImageKey = key;
                }
            }
            else
            {
                trait.IsMissing = true;
            }
        }

        /// <summary>
        /// Reads a lot trait's display info from its SimData resource: zone_modifier_name,
        /// zone_modifier_description and zone_modifier_icon, as the XML overload does.
        /// </summary>
        private void ReadLotTraitData(BaseTraitModel trait, Stream traitData)
        {
            if (traitData != null)
            {
                DataParser parser = DataParser.Open(traitData);
                int index;

                // DataGetValue reads only the first row, and a localization key of 0 returns
                // false, keeping the old hash.
                if ((index = DataFindColumn(parser, "zone_modifier_name")) != -1 && DataGetValue(parser, index, out uint title))
                {
                    trait.DisplayNameHash = title;
                }
                if ((index = DataFindColumn(parser, "zone_modifier_description")) != -1 && DataGetValue(parser, index, out uint desc))
                {
                    trait.DescriptionHash = desc;
                }
                if ((index = DataFindColumn(parser, "zone_modifier_icon")) != -1 && DataGetValue(parser, index, out ResourceKey icon))
                {
                    trait.ImageKey = icon;
                }
            }
            else
            {
                trait.IsMissing = true;
            }
        }
    }
}
