/*
 * Maps the runtime's reported OS platform to a GamePlatformID, and on Unix asks the C library's
 * uname for the system name. That lets Darwin report MacOS and Linux report Linux, and anything
 * else is Unknown.
 */
using System;
using System.Runtime.InteropServices;

namespace Sims4.GameSetup
{
	internal static class PlatformDetect
	{
		[DllImport("libc")]
		private static extern int uname(IntPtr buf);

		public static GamePlatformID Detect()
		{
			PlatformID id = Environment.OSVersion.Platform;
			switch (id)
			{
				case PlatformID.Win32NT: return GamePlatformID.Windows;
				case PlatformID.MacOSX: return GamePlatformID.MacOS;
				case PlatformID.Xbox: return GamePlatformID.Xbox;
				case PlatformID.Unix:
					{
						string unixType = GetUnixType();
						string nameInLower = (unixType ?? string.Empty).ToLowerInvariant();
						if (nameInLower == "darwin") return GamePlatformID.MacOS;
						if (nameInLower == "linux") return GamePlatformID.Linux;
						break;
					}
			}
			return GamePlatformID.Unknown;
		}

		private static string GetUnixType()
		{
			IntPtr buf = IntPtr.Zero;
			try
			{
				// uname fills a struct whose first field is the system name, so reading an ANSI
				// string from the buffer start yields it. Any failure, including a missing libc,
				// returns null.
				buf = Marshal.AllocHGlobal(8192);
				if (0 == uname(buf))
				{
					return Marshal.PtrToStringAnsi(buf);
				}
			}
			catch
			{
				// ignore
			}
			finally
			{
				if (buf != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(buf);
				}
			}
			return null;
		}
	}
}
