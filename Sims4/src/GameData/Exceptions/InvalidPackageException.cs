/*
 * Signals a package that cannot be read, using a fixed message; when a non-null filename is given,
 * a new line and the quoted filename are appended, and the inner-exception overloads keep the
 * underlying cause.
 */
using System;

namespace Sims4.GameData.Exceptions
{
	public sealed class InvalidPackageException : Exception
	{
		private const string message_broken = "Invalid/Broken or not a valid Package!";

		public InvalidPackageException() : base(message_broken)
		{
		}

		public InvalidPackageException(string filename) : base(filename is null ? message_broken : $"{message_broken}{Environment.NewLine}'{filename}'")
		{
		}

		public InvalidPackageException(Exception innerException) : base(message_broken, innerException)
		{
		}

		public InvalidPackageException(string filename, Exception innerException) : base(filename is null ? message_broken : $"{message_broken}{Environment.NewLine}'{filename}'", innerException)
		{
		}
	}
}
