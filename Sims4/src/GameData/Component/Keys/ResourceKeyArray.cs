/*
 * Pairs a ResourceKey array with its length stored as a byte. The constructor allocates exactly
 * count slots, at most 255, each holding its default value.
 */
namespace Sims4.GameData.Component.Keys
{
    public struct ResourceKeyArray
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public ResourceKeyArray(byte count)
        {
            this.count = count;
            keys = new ResourceKey[count];
        }
        
        public byte count;
        
        public ResourceKey[] keys;
    }
}
