/*
 * Formats a ResourceKey with string.Format, passing Type, Group and Instance as arguments 0, 1 and
 * 2. It first rewrites letter placeholders {T}, {G} and {I} into those indices. A letter without
 * its own ':' spec becomes a 0x-prefixed hex field, eight digits for T and G and sixteen for I, in
 * upper or lower case to match the letter.
 */
using System;

namespace DRASANEX.Sims4.Network.ResourceKeys
{
    public static class ResourceKeyExtensions
    {
        public static string ToString(this ResourceKey resourceKey, string format)
        {
            // A null format falls back to the key's own ToString.
            if (format == null) { return resourceKey.ToString(); }

            bool escape = false;
            int start_pos = -1;
            char arg = '\0';
            bool formatmeta = false;

            // Only one placeholder is tracked at a time: start_pos is the index just after its
            // '{', arg is its letter, and formatmeta marks a ':' spec.
            for (int pos = 0; pos < format.Length; pos++)
            {
                if (escape)
                {
                    char c = format[pos];
                    switch (c)
                    {
                        // "{{" is a literal brace, left for string.Format to unescape.
                        case '{':
                            escape = false;
                            start_pos = -1;
                            break;
                        case 'T': case 'G': case 'I': case 't': case 'g': case 'i':
                            // Letters after ':' belong to the custom spec and stay as written.
                            if (formatmeta) { break; }
                            if (arg != '\0') { throw new FormatException(); }
                            arg = c;
                            break;
                        case ':':
                            if (formatmeta || arg == '\0') { throw new FormatException(); }
                            formatmeta = true;
                            break;
                        case '}':
                            // Placeholders with no letter, such as "{0}", pass through unchanged.
                            if (start_pos != -1 && arg != '\0')
                            {
                                char x = char.ToUpperInvariant(arg);
                                // Example: "{t}" becomes "0x{0:x8}"; the letter turns into its
                                // index, the spec follows it, and "0x" goes before the brace.
                                format = format.Remove(start_pos, 1).Insert(start_pos, x == 'T' ? "0" : x == 'G' ? "1" : "2");
                                if (!formatmeta)
                                {
                                    string meta = (char.IsUpper(arg) ? ":X" : ":x") + (x == 'I' ? "16" : "8");
                                    format = format.Insert(start_pos + 1, meta);
                                    format = format.Insert(start_pos - 1, "0x");
                                    // Moves past the inserted text so pos points at the '}' again.
                                    pos += 2 + meta.Length;
                                }
                            }
                            formatmeta = false;
                            arg = '\0';
                            escape = false;
                            break;
                    }
                    continue;
                }
                if (format[pos] == '{')
                { 
                    escape = true;
                    start_pos = pos + 1;
                    arg = '\0';
                    formatmeta = false;
                }
            }

            return string.Format(format,
                                 resourceKey.Type,
                                 resourceKey.Group,
                                 resourceKey.Instance);
        }
    }
}
