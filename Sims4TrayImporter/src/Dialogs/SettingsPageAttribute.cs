/*
 * Marks a SettingsPageView subclass as a settings page and carries its id, tab order, visibility
 * and names. SettingsForm uses it to build the tabs and to find the type to create for a page.
 * Unset names fall back to the page id, and display text falls back to localized strings.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Sims4TrayImporter.Dialogs
{
    [ AttributeUsage( AttributeTargets.Class, Inherited = false, AllowMultiple = false ) ]
    internal class SettingsPageAttribute : Attribute
    {
        public SettingsPageAttribute()
        {
            IsVisible = true;
        }

        public SettingsPageAttribute( SettingsPageId pageId, int index ) : this()
        {
            PageId = pageId;
            Index = index;
        }

        public SettingsPageId PageId { get; set; }
        /// <summary>
        /// Defaults to the enum name, so PageId Game gives "Game".
        /// </summary>
        public string Name { get => _name ?? PageId.ToString(); set => _name = value; }
        public string DisplayName { get => _displayName ?? GetDefaultName( Name ); set => _displayName = value; }
        public string Description { get => _description ?? GetDefaultDesc( Name ); set => _description = value; }

        public int Index { get; set; }
        [ DefaultValue( true ) ] public bool IsVisible { get; set; }


        private string _name;
        private string _displayName;
        private string _description;

        /// <summary>
        /// Looks up "Settings_Tab"+name, so "Game" uses key "Settings_TabGame". A result equal to
        /// the key, or null, is treated as missing and the name itself is returned.
        /// </summary>
        static string GetDefaultName( string name, string key = null )
        {
            var tabKey = "Settings_Tab" + name;
            string text = StringsLocale.GetString( tabKey );
            return text == tabKey ? name : text ?? name;
        }

        /// <summary>
        /// Same lookup with a "Desc" suffix. A missing string gives null rather than the name.
        /// </summary>
        static string GetDefaultDesc( string name )
        {
            var tabKey = "Settings_Tab" + name + "Desc";
            string text = StringsLocale.GetString( tabKey );
            return text == tabKey ? null : text;
        }

        /// <summary>
        /// Reads only attributes declared on the type itself and returns null when none is present.
        /// </summary>
        public static SettingsPageAttribute ReadAttribute( Type type )
        {
            var attrs = type.GetCustomAttributes( typeof( SettingsPageAttribute ), false );
            return attrs?.FirstOrDefault() as SettingsPageAttribute;
        }
    }
}
