/*
 * Maps ResourceTagName values to and from text names. The static constructor builds two
 * dictionaries: one from each enum value to its ToString name, and one from each declared enum
 * name back to its value. Lookups that miss fall back to numbers. ToString returns "_0x" plus
 * eight uppercase hex digits, while FromKnownName accepts an exact, case-sensitive declared name
 * or decimal digits, optionally after a leading underscore.
 */
using System;
using System.Collections.Generic;

namespace Sims4.GameData.Component.Keys
{
    public static class ResourceTagNameConverter
    {
        private static Dictionary<ResourceTagName, string> _commonNames;
        private static Dictionary<string, ResourceTagName> _commonNamesReverse;

        static ResourceTagNameConverter()
        {
            ResourceTagName[] values = (ResourceTagName[])Enum.GetValues(typeof(ResourceTagName));
            string[] names = Enum.GetNames(typeof(ResourceTagName));
            _commonNames = new Dictionary<ResourceTagName, string>(values.Length);
            _commonNamesReverse = new Dictionary<string, ResourceTagName>(values.Length);
            for (int index = 0, length = values.Length; index < length; index++)
            {
                // The forward map is keyed by value, so enum names that share a value collapse to
                // one entry. The reverse map keeps one entry for each declared name.
                var key = values[index].ToString();
                _commonNames[values[index]] = key;
                _commonNamesReverse[names[index]] = values[index];
            }
        }

        /// <summary>
        /// "Known" means declared in ResourceTagName. The uint is cast first, so an undeclared
        /// number returns false.
        /// </summary>
        public static bool IsKnwownName(uint resourceType)
        {
            return _commonNames.ContainsKey((ResourceTagName)resourceType);
        }

        public static bool IsKnwownName(ResourceTagName resourceType)
        {
            return _commonNames.ContainsKey(resourceType);
        }

        public static ResourceTagName FromKnownName(string tagName)
        {
            // This check runs before tagName[0] is read, so null or empty input returns INVALID
            // instead of throwing.
            if (String.IsNullOrEmpty(tagName))
                return ResourceTagName.INVALID;

            ResourceTagName name;
            if (_commonNamesReverse.TryGetValue(tagName, out name))
                return name;

            uint valueFromName;
            // Strips one leading underscore and then parses as decimal; for example, "_12" gives
            // 12. Default uint parsing rejects hex text such as "0x1F".
            if (uint.TryParse(tagName[0] == '_' ? tagName.Substring(1) : tagName, out valueFromName))
            {
                return (ResourceTagName)valueFromName;
            }

            return ResourceTagName.INVALID;
        }

        public static string ToString(uint resourceType)
        {
            string name;
            if (_commonNames.TryGetValue((ResourceTagName)resourceType, out name))
                return name;
            // A type with no declared name becomes "_0x" plus eight uppercase hex digits; for
            // example, 0x1F gives "_0x0000001F".
            return "_0x" + resourceType.ToString("X8");
        }

        public static string ToString(ResourceTagName resourceType)
        {
            string name;
            if (_commonNames.TryGetValue(resourceType, out name))
                return name;
            return "_0x" + ((uint)resourceType).ToString("X8");
        }
    }
}
