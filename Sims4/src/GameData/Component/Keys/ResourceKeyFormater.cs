/*
 * Formats a type, group and instance as zero-padded lowercase hex. By default the order is
 * type-group-instance, so (1, 2, 3) gives 0x00000001-0x00000002-0x0000000000000003. gitFormat
 * reorders this to group!instance.type. tagName appends the type's name from
 * ResourceTagNameConverter in brackets, or "_0x" plus uppercase hex when the type is not a
 * declared ResourceTagName.
 */
using System;

namespace Sims4.GameData.Component.Keys
{
    public static class ResourceKeyFormater
    {
        public static string ToString(UInt32 type, UInt32 group, UInt64 instance, bool gitFormat = false, bool tagName = false)
        {
            if (tagName)
            {
                if (gitFormat)
                {
                    return string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}[{3}]", type, group, instance, ResourceTagNameConverter.ToString(type));
                }
                else
                {
                    return string.Format("0x{0:x8}-0x{1:x8}-0x{2:x16}[{3}]", type, group, instance, ResourceTagNameConverter.ToString(type));
                }
            }
            else
            {
                if (gitFormat)
                {
                    return string.Format("0x{1:x8}!0x{2:x16}.0x{0:x8}", type, group, instance);
                }
                else
                {
                    return string.Format("0x{0:x8}-0x{1:x8}-0x{2:x16}", type, group, instance);
                }
            }
        }
    }
}
