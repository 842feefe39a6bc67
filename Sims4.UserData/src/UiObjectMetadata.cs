/*
 * Groups display data for an object (localized texts, plain strings, numbers, icon resource keys
 * and a hover-tip style) as auto-properties with no logic.
 */
using System;
using System.Collections.Generic;
using Sims4.UserData.Network;
using Sims4.UserData.Network.ResourceKeys;

namespace Sims4.UserData
{
    public class UiObjectMetadata
    {
        /// <summary>
        /// Members take implicit values, Disabled = 0 through Custom_Object = 5, so inserting or
        /// reordering members changes the numbers.
        /// </summary>
        public enum HoverTipStyle
        {
            Disabled,
            Default,
            Consumable_Craftable,
            Gardening,
            Collection,
            Custom_Object,
        }

        /// <summary>
        /// No property has an access modifier, so each is private and reachable only from inside
        /// this class.
        /// </summary>
        SparseMessageData sparse_data { get; set; }
        HoverTipStyle hover_tip { get; set; }
        /// <summary>
        /// Uses the same style enum as hover_tip, so it holds a separate value of the same kind.
        /// </summary>
        HoverTipStyle debug_hover_tip { get; set; }
        string custom_name { get; set; }
        LocalizedString recipe_name { get; set; }
        UInt64 crafter_sim_id { get; set; }
        LocalizedString buff_effects { get; set; }
        LocalizedString recipe_description { get; set; }
        uint quality { get; set; }
        uint servings { get; set; }
        UInt64 spoiled_time { get; set;}
        LocalizedString percentage_left { get; set; }
        LocalizedString style_name { get; set; }
        uint simoleon_value { get; set; }
        ResourceKey main_icon { get; set; }
        List<ResourceKey> sub_icons { get; set; }
        LocalizedString quality_description { get; set; }
        uint quality_color { get; set; }
        List<LocalizedString> object_info_names { get; set; }
        List<LocalizedString> object_info_descriptions { get; set; }
        string inscription { get; set; }
        string custom_description { get; set; }
        LocalizedString header { get; set; }
        LocalizedString subtext { get; set; }
        LocalizedString crafted_by_text { get; set; }
        LocalizedString stolen_from_text { get; set; }

    }
}
