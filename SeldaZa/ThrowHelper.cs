/*
 * Resolves framework exception messages by key and throws the stream errors built from them.
 * GetResourceString looks up a string-parameter GetResourceString method on Environment by
 * reflection on first use, caches it in two static fields and prefers its text; otherwise it falls
 * back to an English table, or to the key itself. The IOError methods each throw with such a
 * message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SeldaZa
{
    /// <summary>
    /// Messages and exceptions that stream classes share with the framework's own streams.
    /// </summary>
    public static class ThrowHelper
    {
        /// <summary>
        /// Ordinal keys; consulted when reflection yields nothing, an empty text or the key
        /// unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> fallbackMessages = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "ArgumentOutOfRange_NeedNonNegNum", "Non-negative number required." },
            { "ArgumentOutOfRange_StreamLength", "Stream length must be non-negative and less than 2^31 - 1 - origin." },
            { "ArgumentNull_Buffer", "Buffer cannot be null." },
            { "Argument_InvalidOffLen", "Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection." },
            { "Argument_InvalidSeekOrigin", "Invalid seek origin." },
            { "ObjectDisposed_StreamClosed", "Cannot access a closed Stream." },
            { "NotSupported_UnseekableStream", "Stream does not support seeking." },
            { "NotSupported_UnwritableStream", "Stream does not support writing." },
        };

        /// <summary>
        /// Cached even when null, so a runtime without the method is not searched again.
        /// </summary>
        private static MethodInfo frameworkGetResourceString;
        /// <summary>
        /// Marks that the search ran, since a null method alone cannot tell that apart from not
        /// searched yet.
        /// </summary>
        private static bool frameworkLookedUp;

        /// <summary>
        /// The framework's (localized) message for a mscorlib resource key. When the runtime does not
        /// expose it, the English text is used, and an unknown key is returned as it is.
        /// </summary>
        public static string GetResourceString(string key)
        {
            // Any failure in the reflection or the invoked method is swallowed and falls through
            // to the table.
            try
            {
                if (!frameworkLookedUp)
                {
                    frameworkGetResourceString = typeof(Environment).GetMethod("GetResourceString", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(string) }, null);
                    frameworkLookedUp = true;
                }
                // A result equal to the key counts as not found, so the English table is tried.
                if (frameworkGetResourceString?.Invoke(null, new object[] { key }) is string text && text.Length > 0 && text != key)
                {
                    return text;
                }
            }
            catch
            {
            }
            // A null key is looked up as "" and, with no such entry, null is returned.
            return fallbackMessages.TryGetValue(key ?? "", out string message) ? message : key;
        }

        public static class IOError
        {
            public static void StreamIsClosed()
            {
                // Null object name, so only the message describes the error.
                throw new ObjectDisposedException(null, GetResourceString("ObjectDisposed_StreamClosed"));
            }

            public static void SeekNotSupported()
            {
                throw new NotSupportedException(GetResourceString("NotSupported_UnseekableStream"));
            }

            public static void WriteNotSupported()
            {
                throw new NotSupportedException(GetResourceString("NotSupported_UnwritableStream"));
            }
        }
    }
}
