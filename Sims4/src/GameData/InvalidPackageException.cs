/*
 * Exception for a package that cannot be read, always carrying a fixed "broken package" message,
 * optionally followed by the file name and wrapping an inner exception.
 */
using System;

namespace Sims4.GameData
{
	public sealed class InvalidPackageException : Exception
	{
		#region Private Constants

		private const string message_broken = "Invalid/Broken or not a valid Package!";

		#endregion

		#region Constructors

		public InvalidPackageException()
			: base(message_broken)
		{
		}

		/// <summary>
		/// A null filename yields only the fixed message; otherwise the name is appended on a new
		/// line in single quotes, e.g. 'a.package'.
		/// </summary>
		public InvalidPackageException(string filename)
			: base(filename == null ? message_broken
				: message_broken + Environment.NewLine + '\'' + filename + '\'')
		{
		}

		public InvalidPackageException(Exception innerException)
			: base(message_broken, innerException)
		{
		}

		public InvalidPackageException(string filename, Exception innerException)
			: base(filename == null ? message_broken
				: message_broken + Environment.NewLine + '\'' + filename + '\'', innerException)
		{
		}

		#endregion
	}
}
