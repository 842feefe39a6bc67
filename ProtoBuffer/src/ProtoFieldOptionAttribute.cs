/*
 * Attribute that attaches a numbered option and its value to a property, and a property may carry
 * several of them. Name turns the option number into one of a fixed set of option names, or into a
 * parenthesized custom name for numbers outside that set.
 */
using System;

namespace ProtoBuffer.Serialization
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class ProtoFieldOptionAttribute : Attribute
    {
        private readonly string _name;
        private readonly object _value;
        private readonly int _code;

        public ProtoFieldOptionAttribute(int code, object value)
        {
            _code = code;
            _value = value;
        }

        public ProtoFieldOptionAttribute(int code, object value, string name)
        {
            _code = code;
            _value = value;
            _name = name;
        }

        /// <summary>
        /// Maps option numbers to names; any number not listed gives null so that Name can fall
        /// back.
        /// </summary>
        private static string GetName(int number)
        {
            switch (number)
            {
                case 1:
                    return "ctype";
                case 2:
                    return "packed";
                case 3:
                    return "deprecated";
                case 9:
                    return "experimental_map_key";
                case 5:
                    return "lazy";
                case 10:
                    return "weak";
                case 999:
                    return "uninterpreted_option";
                default:
                    return null;
            }
        }

        public string Name
        {
            // Example: code 16 gives Number 2 and Name "packed"; code 8000 gives Number 1000,
            // which is not listed, so Name is "(" plus _name plus ")", or "(1000)" when no name
            // was given.
            get { return GetName(Number) ?? ("(" + (_name ?? Number.ToString()) + ")"); }
        }

        public object Value
        {
            get { return _value; }
        }

        public int Code
        {
            get { return _code; }
        }

        public int Number
        {
            // Integer division drops the low three bits, so codes 16 through 23 all give 2.
            get { return _code / 8; }
        }
    }
}
