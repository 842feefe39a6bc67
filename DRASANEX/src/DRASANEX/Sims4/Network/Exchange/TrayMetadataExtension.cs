/*
 * Turns a tray item's timestamp, a count of seconds, into a UTC or local DateTime, either letting
 * conversion errors escape or returning the default DateTime.
 */
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    public static class TrayMetadataExtension
    {
        public static DateTime GetItemDatestamp(this TrayMetadata trayMetadata,
                                                bool toLocal = false, bool throwOnError = false)
        {
            // One day (86400 seconds) is subtracted and negatives clamp to zero, so 86401 gives
            // 10000000 ticks, one second past DateTime.MinValue.
            long ticks = (long)System.Math.Max(0, ((long)trayMetadata.ItemTimestamp - 24 * 60 * 60)) * 10000000;
            if (throwOnError) { return ToDateTime(ticks, toLocal); }
            try { return ToDateTime(ticks, toLocal); } catch { }
            return new DateTime();
        }
        static DateTime ToDateTime(long ticks, bool toLocal)
        {
            if (!toLocal) { return new DateTime(ticks, DateTimeKind.Utc); }
            return new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
