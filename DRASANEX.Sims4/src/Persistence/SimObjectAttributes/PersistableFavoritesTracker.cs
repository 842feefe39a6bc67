/*
 * Records a sim's favorites as protobuf. PersistableFavoritesTracker carries two independent
 * repeated lists. One list holds FavoritesData entries, each giving a type, an object id and a
 * definition id. The other holds ItemStackFavoritesData entries, each giving a key, a custom key
 * and a stack scheme. Every scalar is optional with a zero default, and both lists start as null
 * on a new tracker.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class FavoritesData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.FavoritesData>
    {
        /// <summary>
        /// The type is a 32-bit value while both ids are 64-bit, and all three default to zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint FavoriteType { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong FavoriteId { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong FavoriteDefId { get; set; }

        public FavoritesData()
            : base()
        {
        }
    }

    public class ItemStackFavoritesData : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.ItemStackFavoritesData>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong Key { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong CustomKey { get; set; }

        /// <summary>
        /// The stack scheme is an unsigned 32-bit value stored next to the two 64-bit keys, and it
        /// defaults to zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint StackScheme { get; set; }

        public ItemStackFavoritesData()
            : base()
        {
        }
    }

    public class PersistableFavoritesTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableFavoritesTracker>
    {
        /// <summary>
        /// The two lists are separate fields 1 and 2 made of nested messages, so each entry is
        /// written as its own tagged record. Entries are not cross-checked between the two lists.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.FavoritesData[] Favorites { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.ItemStackFavoritesData[] StackFavorites { get; set; }

        public PersistableFavoritesTracker()
            : base()
        {
        }
    }
}
