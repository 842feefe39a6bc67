/*
 * Protobuf message naming one ingredient and whether it is in inventory, listed under
 * RecipePickerRowData.Ingredients.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class RecipeIngredientData : ProtoMessageBase<RecipeIngredientData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public LocalizedString IngredientName { get; set; }

        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool InInventory { get; set; }

        /// <summary>
        /// InInventory is declared to default to true, so the constructor sets it to match.
        /// </summary>
        public RecipeIngredientData() {
            this.InInventory = true;
        }
    }
}
