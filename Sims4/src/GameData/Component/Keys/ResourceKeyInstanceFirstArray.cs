/*
 * Pairs a ResourceKeyInstanceFirst array with its length stored as a byte. The constructor
 * allocates exactly count slots, so a single array holds at most 255 keys.
 */
namespace Sims4.GameData.Component.Keys
{
    public struct ResourceKeyInstanceFirstArray
    {
        public ResourceKeyInstanceFirst[] keys;
        
        public byte count;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public ResourceKeyInstanceFirstArray(byte count)
        {
            this.count = count;
            keys = new ResourceKeyInstanceFirst[count];
        }
    }
}
