/*
 * Chooses string comparison for paths once per process: case-insensitive ordinal on Windows NT
 * platforms, case-sensitive ordinal elsewhere.
 */
using System;

namespace Sims4TrayImporter.CCTracking
{
	internal class EnvironmentHelper
	{
		readonly static StringComparer _nativeComparer;
		readonly static StringComparison _nativeComparison;

		static EnvironmentHelper()
		{
			// Both values come from the same platform test, so the comparer and the comparison
			// always agree.
			_nativeComparer = Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
			_nativeComparison = Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
		}

		public static StringComparer StringComparer => _nativeComparer;
		public static StringComparison StringComparison => _nativeComparison;
	}
}
