/*
 * Models a lot trait. Type always reports LotTrait, and, unless set explicitly, the trait counts
 * as missing when its loaded image, display name or description is null.
 */
using Sims4TrayImporter.TraitData;

namespace Sims4TrayImporter.LotData
{
    public class LotTraitModel : BaseTraitModel
    {
        public LotTraitModel(ulong id) : base(id)
        {
            type = 4294967296ul;
        }

        public LotTraitModel(LotTraitModel baseTrait) : base(baseTrait)
        {
        }

        public override TraitType Type
        {
            get => TraitType.LotTrait;
            // Assignments are discarded, so Type stays LotTrait whatever is assigned or copied
            // from another trait.
            set { }
        }

        public override bool IsLotTrait => true;

        public override bool IsCustomContent
        {
            get => false; // lot traits can't be CC
            set => isCC = value;
        }

        public override bool IsMissing
        {
            // Unlike the base check, a null description also marks the trait as missing; fallback
            // values are ignored because the backing fields are read directly.
            get => isMissing.HasValue ? isMissing.Value : (image == null || displayName == null || description == null);
            set => isMissing = value;
        }
    }
}
