/*
 * Exception for an unsupported package version, choosing its message from the major and minor
 * numbers and reporting it through an overridden Message.
 */
using System;

namespace Sims4.GameData
{
	public sealed class InvalidPackageFormatException : Exception
	{
		#region Private Constants

		private const string message_oldversion = "Package version lower than 2.1 is not supported!";
		private const string message_s3version = "Package 2.0 (Sims3) is not supported!";
		private const string message_unkversion = "Unrecognized Package Version!";

		#endregion

		#region Private Fields

		private string _message;

		#endregion

		#region Constructors

		/// <summary>
		/// Major 0–1 gives the too-old message and 2.0 the Sims3 message; any major below 0 or
		/// above 2, e.g. 3, gives the unrecognized message. Versions 2.1 and up leave _message
		/// null.
		/// </summary>
		public InvalidPackageFormatException(int major, int minor)
		{
			if (major >= 0 && major <= 2)
			{
				if (major < 2)
				{
					_message = message_oldversion;
				}
				else
				{
					if (minor < 1)
					{
						_message = message_s3version;
					}
				}
			}
			else
			{
				_message = message_unkversion;
			}
		}

		#endregion

		#region Properties

		public override string Message
		{
			get
			{
				// When _message is null, the base message is returned, which no constructor here
				// supplies text for.
				if (_message != null)
				{
					return _message;
				}
				return base.Message;
			}
		}

		#endregion
	}
}
