/*
 * Exception for a failed locale lookup, with a message that carries either the requested name or
 * the locale code's numeric value rather than its enum name.
 */
using System;

namespace Sims4.Localization.Exceptions
{
    public class LocaleNotFoundException : Exception
    {

        private const string NOTFOUNDMESSAGE_NAME = "Locale was not found! (name: {0})";

        private const string NOTFOUNDMESSAGE_CODE = "Locale was not found! (code: {0})";

        public LocaleNotFoundException(string name) : base(string.Format("Locale was not found! (name: {0})", (object)name))
        { 
        }

        public LocaleNotFoundException(LocaleCode code) : base(string.Format("Locale was not found! (code: {0})", (object)(int)code)) { }

    }
}
