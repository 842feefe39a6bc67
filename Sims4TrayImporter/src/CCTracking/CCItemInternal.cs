/*
 * A CCItem variant that also holds a 64-bit identifier and a raw byte payload, both freely
 * settable.
 */
namespace Sims4TrayImporter.CCTracking
{
    internal class CCItemInternal : CCItem
    {
        public CCItemInternal(CCGroup group) : base(group)
        {
        }

        public CCItemInternal(CCGroup group, CCItem parent) : base(group, parent)
        {
        }




        public ulong InternalId { get; set; }
        public byte[] Data { get; set; }
    }
}
