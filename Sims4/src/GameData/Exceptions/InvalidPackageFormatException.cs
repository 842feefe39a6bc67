/*
 * Turns a package version into an error message when the exception is built, and reports it
 * through Message.
 */
using System;

namespace Sims4.GameData.Exceptions
{
	public sealed class InvalidPackageFormatException : Exception
	{
		private const string message_oldversion = "Package version lower than 2.1 is not supported!";
		private const string message_s3version = "Package 2.0 (Sims3) is not supported!";
		private const string message_unkversion = "Unrecognized Package Version!";

		private string _message;

		public InvalidPackageFormatException(int major, int minor)
		{
			// Major 1 gives the old-version text, 2.0 the Sims3 text, and 0, 3 or negative the
			// unknown text; 2.1 or later sets none, so Message falls back to the base text.
			if (major > 0 && major <= 2)
			{
				if (major < 2)
				{
					_message = message_oldversion;
				}
				else if (minor < 1)
				{
					_message = message_s3version;
				}
			}
			else
			{
				_message = message_unkversion;
			}
		}

		public override string Message
		{
			get
			{
				if (!(_message is null))
					return _message;

				return base.Message;
			}
		}
	}
}
