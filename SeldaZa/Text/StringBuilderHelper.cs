using System;
using System.Text;

namespace SeldaZa.Text
{
    public static class StringBuilderHelper
    {
        /// <summary>
        /// Ordinal position of value in the builder's text; -1 when absent.
        /// </summary>
        public static int IndexOf(StringBuilder sb, string value)
        {
            if (sb == null)
            {
                throw new ArgumentNullException(nameof(sb));
            }
            return sb.ToString().IndexOf(value, StringComparison.Ordinal);
        }
    }
}
