/*
 * Pairs a ResourceKeyInverted array with its length stored as a byte. The constructor allocates
 * exactly count slots, so a single array holds at most 255 keys.
 */
namespace Sims4.GameData.Component.Keys
{
    public struct ResourceKeyInvertedArray
    {
        public ResourceKeyInverted[] keys;
        
        public byte count;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public ResourceKeyInvertedArray(byte count)
        {
            this.count = count;
            keys = new ResourceKeyInverted[count];
        }
    }
}
