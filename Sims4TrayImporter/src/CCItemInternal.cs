/*
 * Extends CCItem with a numeric InternalId and a raw byte array, passing the group and an optional
 * parent straight to the base constructors.
 */
using System.Security.AccessControl;

namespace Sims4TrayImporter
{
    internal class CCItemInternal : CCItem
    {
        public CCItemInternal(CCGroup group)
            : base(group)
        {
        }

        public CCItemInternal(CCGroup group, CCItem parent)
            : base(group, parent)
        {
        }

        public ulong InternalId { get; set; }
        public byte[] Data { get; set; }
    }
}
