using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Sims4.GameData.IO;

namespace Sims4.UserData
{
    /// <summary>
    /// Helpers for tray items: timestamps, tray thumbnails (.hhi/.sgi/.bpi/.rmi), file type names
    /// and the 7-bit variable-length encoding.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// ItemTimestamp counts seconds from year 1 and runs one day ahead, so one day is taken
        /// off (as TrayMetadataExtension.GetItemDatestamp does). Without isUtc the local time is
        /// returned; a value out of range gives default(DateTime).
        /// </summary>
        public static DateTime TimestampToDateTime(this ulong timestamp, bool isUtc = false)
        {
            long seconds = Math.Max(0L, (long)timestamp - 24 * 60 * 60);
            if (seconds > DateTime.MaxValue.Ticks / TimeSpan.TicksPerSecond)
                return new DateTime();
            DateTime utc = new DateTime(seconds * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
            return isUtc ? utc : utc.ToLocalTime();
        }

        /// <summary>
        /// Reads a tray thumbnail (or a raw JPEG) with its ALFA mask applied.
        /// </summary>
        public static Image LoadImageWithAlpha(string filename)
        {
            return TrayImageUtility.ReadImage(filename);
        }
        /// <summary>
        /// version is the container's version byte; -1 and -2 mark images that were not written by
        /// the game (see TrayImageUtility.ReadImage).
        /// </summary>
        public static Image LoadImageWithAlpha(string filename, out int version)
        {
            return TrayImageUtility.ReadImage(filename, out version);
        }
        public static Image LoadImageWithAlpha(Stream stream)
        {
            return TrayImageUtility.ReadImage(stream);
        }
        public static Image LoadImageWithAlpha(Stream stream, long length)
        {
            return TrayImageUtility.ReadImage(stream, length);
        }

        /// <summary>
        /// Writes the JPEG (ALFA segment included) held in a tray thumbnail to a file.
        /// </summary>
        public static void DecodeFile(string filename, string outputFilename)
        {
            using (FileStream input = SafeFileAccess.OpenRead(filename))
            using (FileStream output = File.Create(outputFilename))
            {
                TrayImageUtility.ReadImageToStream(input, output, null);
            }
        }
        /// <summary>
        /// Strips the container header and decodes the payload to output; false when the input is
        /// no tray thumbnail or JPEG.
        /// </summary>
        public static bool DecodeStream(Stream input, Stream output)
        {
            try
            {
                TrayImageUtility.ReadImageToStream(input, output, null);
                return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }
        /// <summary>
        /// The returned stream encodes what is written to it into output, which stays open. The
        /// caller writes the 24-byte header itself and flushes the final block.
        /// </summary>
        public static Stream EncodeStream(Stream output)
        {
            return TrayImageUtility.CreateEncoderStream(output);
        }
        /// <summary>
        /// Reads the PNG mask of the ALFA segment from a decoded JPEG stream; false when there is
        /// none.
        /// </summary>
        public static bool ReadImageMask(Stream input, out byte[] mask)
        {
            mask = null;
            try
            {
                using (MemoryStream maskStream = new MemoryStream())
                {
                    TrayImageUtility.ReadImageToStream(input, Stream.Null, maskStream);
                    if (maskStream.Length > 0)
                        mask = maskStream.ToArray();
                }
            }
            catch (InvalidDataException) { }
            return mask != null;
        }

        /// <summary>
        /// The shell's type name for an extension, e.g. ".trayitem" gives "TRAYITEM File" when the
        /// extension is not registered. Off Windows that unregistered form is always used.
        /// </summary>
        public static string GetFileTypeDescription(string extension)
        {
            extension = extension ?? String.Empty;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SHFILEINFO info = new SHFILEINFO();
                if (SHGetFileInfo("*" + extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES) != IntPtr.Zero
                    && !String.IsNullOrEmpty(info.szTypeName))
                    return info.szTypeName;
            }
            return extension.TrimStart('.').ToUpperInvariant() + " File";
        }

        /// <summary>
        /// 7 bits per byte, lowest first, high bit set while more bytes follow (as
        /// BinaryWriter.Write7BitEncodedInt): 300 gives AC 02.
        /// </summary>
        public static byte[] Get7BitEncodingBytes(ushort value)
        {
            return Get7BitEncodingBytes((ulong)value);
        }
        public static byte[] Get7BitEncodingBytes(uint value)
        {
            return Get7BitEncodingBytes((ulong)value);
        }
        public static byte[] Get7BitEncodingBytes(ulong value)
        {
            List<byte> bytes = new List<byte>(10);
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                if (value != 0)
                    b |= 0x80;
                bytes.Add(b);
            } while (value != 0);
            return bytes.ToArray();
        }

        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint SHGFI_TYPENAME = 0x400;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
