/*
 * Declares two attributes for properties and fields, each allowed once per member: one carries no
 * data, and one keeps the string given at construction plus a settable integer Timestamp.
 */
using System;

namespace Sims4TrayImporter.Runtime.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    internal class NotUsedAttribute : Attribute
    {
        public NotUsedAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    internal class UpdatedValueAttribute : Attribute
    {
        public UpdatedValueAttribute(string oldvalue)
        {
            OldValue = oldvalue;
        }

        public string OldValue { get; }
        public int Timestamp { get; set; }
    }
}
