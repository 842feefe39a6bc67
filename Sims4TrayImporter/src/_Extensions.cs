/*
 * Helpers for ApplicationSettingsBase that read or write a setting either by name or through a
 * getter or setter delegate. They swallow every exception and report success as a bool. Reads
 * treat null or an empty string as missing and return the supplied default, or default(T). The
 * GetValueOrDefault overloads only unwrap the matching TryGetValue. FormEx shows the form's Menu
 * in the property grid.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO.Compression;

namespace Sims4TrayImporter
{
	internal static class ApplicationSettingsExtensions
	{
		public static T GetValueOrDefault<T>(this ApplicationSettingsBase settings, string name)
		{
			return GetValueOrDefault(settings, name, default(T));
		}
		
		public static T GetValueOrDefault<T>(this ApplicationSettingsBase settings, string name, T defaultValue)
		{
			return TryGetValue(settings, name, out T value, defaultValue) ? value : defaultValue;
		}

		public static T GetValueOrDefault<T>(this ApplicationSettingsBase settings, Func<T> func)
		{
			return GetValueOrDefault(settings, func, default(T));
		}
		
		public static T GetValueOrDefault<T>(this ApplicationSettingsBase settings, Func<T> func, T defaultValue)
		{
			return TryGetValue(settings, func, out T value, defaultValue) ? value : defaultValue;
		}

		public static bool TryGetValue<T>(this ApplicationSettingsBase settings, string name, out T value)
		{
			return TryGetValue(settings, name, out value, default(T));
		}
		
		public static bool TryGetValue<T>(this ApplicationSettingsBase settings, string name, out T value, T defaultValue)
		{
			try
			{
				var val = settings[name];
				// A setting holding "" counts as unset. For example, TryGetValue(settings, "Path",
				// out string p, "x") gives p = "x" and returns false.
				if (val != null && (!(val is string stringValue) || !string.IsNullOrEmpty(stringValue)))
				{
					// If the stored type does not match T, the cast throws, the catch absorbs it,
					// and the default is returned.
					value = (T)val;
					return true;
				}
			}
			catch { }
			value = defaultValue;
			return false;
		}

		public static bool TryGetValue<T>(this ApplicationSettingsBase settings, Func<T> func, out T value)
		{
			return TryGetValue<T>(settings, func, out value, default(T));
		}
		
		public static bool TryGetValue<T>(this ApplicationSettingsBase settings, Func<T> func, out T value, T defaultValue)
		{
			try
			{
				value = func();
				// Unlike the by-name form, this one also rejects default(T). A getter returning 0
				// for an int or false for a bool therefore counts as missing and gets
				// defaultValue.
				if (value != null && !object.Equals(value, default(T)) && (!(value is string val) || !string.IsNullOrEmpty(val)))
					return true;
			}
			catch { }
			value = defaultValue;
			return false;
		}

		public static bool TrySetValue<T>(this ApplicationSettingsBase settings, string name, T value)
		{
			try
			{
				// An unknown name or a value of the wrong type throws, so the method returns
				// false. The value is only set in memory, because nothing here calls Save.
				settings[name] = value;
				return true;
			}
			catch { }
			return false;
		}
		
		public static bool TrySetValue<T>(this ApplicationSettingsBase settings, Action<T> action, T value)
		{
			try
			{
				action(value);
				return true;
			}
			catch { }
			return false;
		}
	}
    public class FormEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Re-declares the inherited Menu with new and Browsable(true) so the designer lists it.
        /// The getter and setter just pass through to base.Menu.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public new System.Windows.Forms.MainMenu Menu {
            get {
                return base.Menu;
            }
            set {
                base.Menu = value;
            }
        }
    }
}
