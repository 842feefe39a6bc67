/*
 * Gathers the folders a package search should cover and parses typed numbers. The directory
 * methods read install, user data and mods locations from GameInstallation and wrap each folder in
 * a PathReference tagged with its PathOrigin; one builds an array at once, the other yields
 * lazily. The parse helpers clean text the same way, and the mask variants turn '?' digits into
 * zero nibbles of a mask so callers can match partial values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameInfo;

namespace FindPackage
{
	internal static class Utility
	{
		/// <summary>
		/// Game adds Data\Client and Data\Simulation, then top-level folders matching ?P?? under
		/// Delta and under the install root; Save adds only the user data folder; Mods adds the
		/// mods folder and every subfolder at any depth. A missing drive, directory or file leaves
		/// that source empty, while other exceptions propagate.
		/// </summary>
		public static PathReference[] GetAllDirectories( bool allowGame = true, bool allowSave = false, bool allowMods = true )
		{
			string basePath;
			List<PathReference> directories = new List<PathReference>( 50 );

			if ( allowGame )
			{
				basePath = GameInstallation.InstallDir;
				directories.Add( new PathReference( Path.Combine( basePath, @"Data\Client\" ), basePath, PathOrigin.Game ) );
				directories.Add( new PathReference( Path.Combine( basePath, @"Data\Simulation\" ), basePath, PathOrigin.Game ) );

				try
				{ directories.AddRange( Directory.EnumerateDirectories( Path.Combine( basePath, @"Delta\" ), "?P??", SearchOption.TopDirectoryOnly ).Select( k => new PathReference( k, basePath, PathOrigin.Game ) ) ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ }

				try
				{ directories.AddRange( Directory.EnumerateDirectories( basePath, "?P??", SearchOption.TopDirectoryOnly ).Select( k => new PathReference( k, basePath, PathOrigin.Game ) ) ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ }
			}

			if ( allowSave )
			{
				basePath = GameInstallation.UserDataDir;
				directories.Add( new PathReference( basePath, PathOrigin.Save ) );
			}

			if ( allowMods )
			{
				basePath = GameInstallation.UserDataModsDir;
				directories.Add( new PathReference( basePath, PathOrigin.Mods ) );

				try
				{ directories.AddRange( Directory.EnumerateDirectories( basePath, "*.*", SearchOption.AllDirectories ).Select( k => new PathReference( k, basePath, PathOrigin.Mods ) ) ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ }
			}

			return directories.ToArray();
		}

		/// <summary>
		/// Yields the same paths in the same order as GetAllDirectories, but nothing runs until
		/// enumeration and the caller can stop early. C# forbids yield inside a try with a catch,
		/// so each lookup records failure in a flag and yields after the try.
		/// </summary>
		public static IEnumerable<PathReference> EnumerateAllDirectories( bool allowGame = true, bool allowSave = false, bool allowMods = true )
		{
			string basePath; IEnumerable<string> folders = null;

			if ( allowGame )
			{
				basePath = GameInstallation.InstallDir;
				yield return new PathReference( Path.Combine( basePath, @"Data\Client\" ), basePath, PathOrigin.Game );
				yield return new PathReference( Path.Combine( basePath, @"Data\Simulation\" ), basePath, PathOrigin.Game );

				bool exception = false;
				try
				{ folders = Directory.EnumerateDirectories( Path.Combine( basePath, @"Delta\" ), "?P??", SearchOption.TopDirectoryOnly ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ exception = true; }

				if ( !exception )
				{
					foreach ( string folder in folders )
					{ yield return new PathReference( folder, basePath, PathOrigin.Game ); }
				}

				// Reset so a failed Delta lookup does not skip the install-root folders.
				exception = false;
				try
				{ folders = Directory.EnumerateDirectories( basePath, "?P??", SearchOption.TopDirectoryOnly ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ exception = true; }

				if ( !exception )
				{
					foreach ( string folder in folders )
					{ yield return new PathReference( folder, basePath, PathOrigin.Game ); }
				}
			}

			if ( allowSave )
			{
				basePath = GameInstallation.UserDataDir;
				yield return new PathReference( basePath, PathOrigin.Save );
			}

			if ( allowMods )
			{
				basePath = GameInstallation.UserDataModsDir;
				yield return new PathReference( basePath, PathOrigin.Mods );

				bool exception = false;
				try
				{ folders = Directory.EnumerateDirectories( basePath, "*.*", SearchOption.AllDirectories ); }
				catch ( IOException ex ) when ( ex is DriveNotFoundException || ex is DirectoryNotFoundException || ex is FileNotFoundException )
				{ exception = true; }

				if ( !exception )
				{
					foreach ( string folder in folders )
					{ yield return new PathReference( folder, basePath, PathOrigin.Mods ); }
				}
			}
		}

		// TryParse Helpers
		public static bool ToUInt32( string value, out uint result, out uint mask )
		{
			// After an optional 0x prefix, leading zeros and spaces are removed, so an all-zero
			// input becomes empty and returns false. Example 0x1?3: the mask starts at 0xFFFFFFFF
			// and shifts in F, 0, F, giving 0xFFFFFF0F, while the value is parsed from 103 as
			// 0x103.
			mask = 0u;
			result = 0u;

			if ( value != null )
			{
				value = value.Trim();
				if ( value.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ) ) value = value.Substring( 2 );
				value = value.TrimStart( new char[] { '0' } ).Replace( " ", "" );

				if ( !string.IsNullOrWhiteSpace( value ) )
				{
					if ( value.Contains( '?' ) )
					{
						mask = UInt32.MaxValue;
						// Starting from all ones keeps the nibbles above the typed digits set, so
						// those higher digits must be zero.
						for ( int i = 0; i < value.Length; i++ )
						{
							char character = value[i];
							if ( ( character >= '0' && character <= '9' ) || ( character >= 'a' && character <= 'f' ) || ( character >= 'A' && character <= 'F' ) || ( character == '?' ) )
							{
								mask = mask << 4;
								if ( character != '?' ) mask = mask | 0xF;
							}
						}
						value = value.Replace( '?', '0' );
					}

					if ( UInt32.TryParse( value, System.Globalization.NumberStyles.HexNumber, null, out result ) )
					{
						// Without '?' the mask is still 0, so a nonzero value gets a full mask for
						// an exact match. Eight '?' shift every bit out, giving mask 0 and value
						// 0, which constrains nothing.
						if ( mask == 0 && result != 0 ) mask = UInt32.MaxValue;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same steps as the masked ToUInt32 with 64-bit values, so up to sixteen hex digits fit.
		/// </summary>
		public static bool ToUInt64( string value, out ulong result, out ulong mask )
		{
			mask = 0L;
			result = 0L;

			if ( value != null )
			{
				value = value.Trim();
				if ( value.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ) ) value = value.Substring( 2 );
				value = value.TrimStart( new char[] { '0' } ).Replace( " ", "" );

				if ( !string.IsNullOrWhiteSpace( value ) )
				{
					if ( value.Contains( '?' ) )
					{
						mask = UInt64.MaxValue;
						for ( int i = 0; i < value.Length; i++ )
						{
							char character = value[i];
							if ( ( character >= '0' && character <= '9' ) || ( character >= 'a' && character <= 'f' ) || ( character >= 'A' && character <= 'F' ) || ( character == '?' ) )
							{
								mask = mask << 4;
								if ( character != '?' ) mask = mask | 0xFUL;
							}
						}
						value = value.Replace( '?', '0' );
					}

					if ( UInt64.TryParse( value, System.Globalization.NumberStyles.HexNumber, null, out result ) )
					{
						if ( mask == 0 && result != 0 ) mask = UInt64.MaxValue;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same cleanup as the masked version but no wildcards; a '?' makes TryParse fail and an
		/// all-zero input returns false.
		/// </summary>
		public static bool ToUInt32( string value, out uint result )
		{
			{
				result = 0u;

				if ( value != null )
				{
					value = value.Trim();
					if ( value.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ) ) value = value.Substring( 2 );
					value = value.TrimStart( new char[] { '0' } ).Replace( " ", "" );
					if ( !string.IsNullOrWhiteSpace( value ) && UInt32.TryParse( value, System.Globalization.NumberStyles.HexNumber, null, out result ) )
					{ return true; }
				}
				return false;
			}
		}

		/// <summary>
		/// A 0x prefix or any lowercase a to f selects hex; anything else is parsed as decimal.
		/// Example: 0x10 gives 16, 1a gives 26, 10 gives ten. Only lowercase letters are checked,
		/// so 1A is tried as decimal and returns false.
		/// </summary>
		public static bool ToUInt64( string value, out ulong result )
		{
			result = 0L;

			if ( value != null )
			{
				value = value.Trim();
				bool useHex;

				if ( value.StartsWith( "0x", StringComparison.OrdinalIgnoreCase ) )
				{
					value = value.Substring( 2 );
					useHex = true;
				}
				else if ( value.Contains( 'a' ) )
				{
					useHex = true;
				}
				else if ( value.Contains( 'b' ) )
				{
					useHex = true;
				}
				else if ( value.Contains( 'c' ) )
				{
					useHex = true;
				}
				else if ( value.Contains( 'd' ) )
				{
					useHex = true;
				}
				else if ( value.Contains( 'e' ) )
				{
					useHex = true;
				}
				else if ( value.Contains( 'f' ) )
				{
					useHex = true;
				}
				else
				{
					useHex = false;
				}

				// Zeros are stripped after the base test, so an input of only zeros ends up empty
				// and returns false.
				value = value.TrimStart( new char[] { '0' } ).Replace( " ", "" );

				if ( !string.IsNullOrWhiteSpace( value ) )
				{
					if ( useHex )
					{
						if ( UInt64.TryParse( value, System.Globalization.NumberStyles.HexNumber, null, out result ) )
						{ return true; }
					}
					else
					{
						if ( UInt64.TryParse( value, out result ) )
						{ return true; }
					}
				}
			}

			return false;
		}
	}
}
