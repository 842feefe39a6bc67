/*
 * Null-tolerant helpers for reading child elements and attributes with LINQ to XML, where a null
 * element gives null, an empty sequence or the given default instead of throwing. Several take
 * createIfNotExists, which adds the missing node to the element so later reads find it.
 */
using System.Collections.Generic;
using System.Linq;

namespace System.Xml.Linq
{
    internal static class XElementExtensions
    {
        public static XElement GetElement(this XElement element, XName name, bool createIfNotExists = false)
        {
            if (element == null)
                return null;

            XElement elem = element.Element(name);
            // Adds the missing child and returns it; without createIfNotExists a missing child
            // gives null.
            if (elem == null & createIfNotExists)
            {
                element.Add(elem = new XElement(name));
            }

            return elem;
        }

        public static IEnumerable<XElement> GetElements(this XElement element, XName name)
        {
            if (element == null)
                return Enumerable.Empty<XElement>();

            return element.Elements(name);
        }

        public static string GetElementValue(this XElement element, XName name)
        {
            return GetElementValue(element, name, null);
        }

        public static string GetElementValue(this XElement element, XName name, string defaultValue, bool createIfNotExists = false)
        {
            if (element == null)
                return defaultValue;

            XElement elem = element.Element(name);
            if (elem == null)
            {
                // An added element holds the default as text, or stays empty when the default is
                // null; either way the default is returned, not the new element's value.
                if (createIfNotExists)
                {
                    if (defaultValue == null)
                        element.Add(new XElement(name));
                    else
                        element.Add(new XElement(name, defaultValue));
                }

                return defaultValue;
            }

            return elem.Value;
        }

        public static string GetAttributeValue(this XElement element, XName name)
        {
            // This overload defaults to an empty string, while GetElementValue(element, name)
            // defaults to null.
            return GetAttributeValue(element, name, string.Empty, false);
        }

        public static string GetAttributeValue(this XElement element, XName name, string defaultValue)
        {
            return GetAttributeValue(element, name, defaultValue, false);
        }

        public static string GetAttributeValue(this XElement element, XName name, string defaultValue, bool createIfNotExists = false)
        {
            if (element == null)
                return defaultValue;

            XAttribute attr = element.Attribute(name);
            if (attr == null)
            {
                // A missing attribute is added only when there is a default, because an XAttribute
                // cannot be built with a null value.
                if (createIfNotExists && defaultValue != null)
                {
                    element.Add(new XAttribute(name, defaultValue));
                }

                return defaultValue;
            }

            return attr.Value;
        }
    }
}
