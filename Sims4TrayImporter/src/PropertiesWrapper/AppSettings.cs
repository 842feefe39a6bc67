/*
 * Gathers the program's generated settings classes behind one object with named sections and adds
 * an INI-style reader for them. AppSettings wraps the shared General, Game and Update setting
 * stores in section objects and keeps a separate in-memory set of boolean internal flags.
 * SettingsBase forwards name-based reads and writes to the underlying ApplicationSettingsBase.
 * IniFile builds, by reflection over the three settings classes, a table of each declared property
 * with its type and default. It then scans text for section headers and name=value lines, and
 * IniPropertyValue.Convert turns each string or default into the property's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;

namespace Sims4TrayImporter.PropertiesWrapper
{
    sealed class AppSettings
    {
        public AppSettings()
        {
            // The three persisted sections wrap the static Default instances, so every AppSettings
            // object reads and writes the same underlying stores.
            General = new GeneralSettings(Properties.Settings.Default);
            Game = new GameSettings(Properties.GameSettings.Default);
            Update = new UpdateSettings(Properties.UpdateSettings.Default);
            // InternalSettings is created fresh here and backed only by memory, so its flags are
            // not shared between AppSettings instances and are not persisted.
            Internal = new InternalSettings();
        }
        /// <summary>
        /// Each access constructs a new AppSettings. Persisted sections still reach the shared
        /// stores, but Internal flags set through one result are absent from the next.
        /// </summary>
        public AppSettings Default => new AppSettings();

        public GeneralSettings General { get; }
        public GameSettings Game { get; }
        public UpdateSettings Update { get; }
        public InternalSettings Internal { get; }

        public SettingsBase this[string sectionName]
        {
            get
            {
                // Matching is case-insensitive through the upper-cased name: "gamesettings"
                // becomes "GAMESETTINGS" and returns Game. A null name reaches the default branch
                // and throws. Internal cannot be reached by name.
                switch (sectionName?.ToUpperInvariant())
                {
                    case "GENERAL":
                    case "GENERALSETTINGS":
                        return General;

                    case "GAME":
                    case "GAMESETTINGS":
                        return Game;

                    case "UPDATE":
                    case "UPDATESETTINGS":
                        return Update;

                    default:
                        throw new ArgumentException();
                }
            }
        }

        public sealed class SettingsConfig
        {
            /// <summary>Gets a value indicating whether to use an external file for user settings.</summary>
            public static bool UseExternalFile { get; }

            public static string ExternalFile { get; }
        }

        /// <summary>
        /// Base for the section wrappers; it forwards indexer and property calls by setting name to
        /// the wrapped ApplicationSettingsBase.
        /// </summary>
        public abstract class SettingsBase
        {
            private ApplicationSettingsBase _settingsBase;
            bool _isInternal;

            public SettingsBase(ApplicationSettingsBase settingsBase, bool isInternal = false)
            {
                _isInternal = isInternal;

                // Only internal sections may omit a backing store. Any other section must supply
                // one or construction fails with ArgumentNullException.
                if (!isInternal)
                {
                    _settingsBase = settingsBase ?? throw new ArgumentNullException(nameof(settingsBase));
                }
            }

            public virtual object this[string name]
            {
                // Reads and writes go straight to ApplicationSettingsBase, which throws
                // SettingsPropertyNotFoundException for a name it does not define.
                get => _settingsBase[name];
                set => _settingsBase[name] = value;
            }

            /// <summary>
            /// The stored object is cast directly, so a T that does not match the setting's type
            /// throws InvalidCastException.
            /// </summary>
            public T GetProperty<T>(string name) => (T)_settingsBase[name];
            public void SetProperty<T>(string name, T value) => _settingsBase[name] = value;
            public T TryGetProperty<T>(string name) => _settingsBase.GetValueOrDefault<T>(name);
            public void TrySetProperty(string name, TabStripController value) => _settingsBase.TrySetValue(name, value);
        }

        public sealed class GeneralSettings : SettingsBase
        {
            internal GeneralSettings(ApplicationSettingsBase settingsBase) : base(settingsBase) { }
        }

        public sealed class GameSettings : SettingsBase
        {
            internal GameSettings(ApplicationSettingsBase settingsBase) : base(settingsBase) { }
        }
        public sealed class UpdateSettings : SettingsBase
        {
            internal UpdateSettings(ApplicationSettingsBase settingsBase) : base(settingsBase) { }
        }
        public sealed class InternalSettings : SettingsBase
        {
            internal InternalSettings() : base(null, true)
            {
                Properties = new PropertyCollection();
            }

            /// <summary>
            /// Replaces the store-backed indexer so internal sections never touch the absent
            /// ApplicationSettingsBase.
            /// </summary>
            public override object this[string name]
            {
                get => Properties[name];
                // The value is unboxed to bool, so a value of any other type, or null, throws.
                set => Properties[name] = (bool)value;
            }

            public PropertyCollection Properties { get; }

            public bool NoGameCheck
            {
                get => Properties["NoGameCheck"];
                set => Properties["NoGameCheck"] = value;
            }
            public bool SafeMode
            {
                get => Properties["SafeMode"];
                set => Properties["SafeMode"] = value;
            }
            public bool SafeMode_LastBootFailed
            {
                get => Properties["SafeMode_LastBootFailed"];
                set => Properties["SafeMode_LastBootFailed"] = value;
            }

            /// <summary>
            /// In-memory flag table where every key reads as false until it is set.
            /// </summary>
            public class PropertyCollection
            {
                private Hashtable innerHashtable;

                public PropertyCollection() => innerHashtable = new Hashtable();

                public bool this[string key]
                {
                    // A missing key yields null, which becomes a null bool? and then false through
                    // GetValueOrDefault.
                    get => ((bool?)innerHashtable[key]).GetValueOrDefault();
                    set => innerHashtable[key] = value;
                }
            }
        }

        /// <summary>
        /// Reads settings text into per-section tables of typed values keyed by the settings class
        /// names.
        /// </summary>
        private class IniFile
        {
            private DefaultSettingValueAttribute GetAttribute(System.Reflection.PropertyInfo propertyInfo)
                => propertyInfo.GetCustomAttributes(typeof(DefaultSettingValueAttribute), false).FirstOrDefault() as DefaultSettingValueAttribute;

            private void Read()
            {
                // Section names in the text are matched against these type names: Settings,
                // GameSettings and UpdateSettings.
                Type[] settingTypes = new[] { typeof(Sims4TrayImporter.Properties.Settings), typeof(Sims4TrayImporter.Properties.GameSettings), typeof(Sims4TrayImporter.Properties.UpdateSettings) };

                // Section : IniPropertyCollection
                var collection = new Dictionary<string, IniPropertyCollection>();

                for (int i = 0; i < 3; i++) // settingTypes.Length == 3
                {
                    var key = settingTypes[i].Name;
                    var propertyCollection = new IniPropertyCollection();

                    collection.Add(key, propertyCollection);

                    // DeclaredOnly with Instance and Public limits the table to the settings
                    // defined on each class. Inherited ApplicationSettingsBase members and the
                    // static Default accessor are left out.
                    var definedProperties = settingTypes[i].GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

                    for (int j = 0; j < definedProperties.Length; j++)
                    {
                        // The attribute's default string, or null when a property has none, is
                        // converted to the property's type in the IniPropertyValue constructor.
                        propertyCollection[definedProperties[j].Name] = new IniPropertyValue(definedProperties[j].Name, definedProperties[j].PropertyType, GetAttribute(definedProperties[j])?.Value);
                    }
                }

                // demo:
                var contents = "[Settings]\r\nDummyBool=trueDummyInt=1"
                    + "[GameSettings]\r\nDummyString=\"not null/empty string\""
                    + "[UpdateSettings]\r\nDummyEnum=1::DummyEnum.One";

                int len = contents.Length;
                bool isNewLine = false;
                bool isInSection = false;
                int sectionStart = 0;
                int sectionEnd = 0;
                int nameEnd = 0;

                string section = null;
                IniPropertyCollection values = null;

                bool isInName = false;

                for (int i = 0; i < len; i++)
                {

                    // The first character after a line break starts a new line. The next name
                    // begins here, '=' is accepted again, and an unclosed '[' header is abandoned.
                    if (isNewLine)
                    {
                        ++sectionEnd;

                        nameEnd = i;
                        isInName = false;
   
                        isNewLine = false;
                        if (isInSection)
                        {
                            isInSection = false;
                        }
                    }

                    if (contents[i] == '\r')
                    {
                        // A "\r\n" pair is consumed as one break by skipping the '\n'.
                        if ((i + 1) < len && contents[i + 1] == '\n')
                        {
                            i++;
                        }
                        isNewLine = true;
                    }
                    else if (contents[i] == '\n')
                    {
                        isNewLine = true;
                    }
                    else if (!isInSection && contents[i] == '[')
                    {
                        isInSection = true;
                        sectionStart = i;
                    }
                    else if (isInSection && contents[i] == ']')
                    {
                        isInSection = false;
                        // The header text between the brackets becomes the section name, so
                        // "[GameSettings]" selects the GameSettings table.
                        section = contents.Substring(sectionStart + 1, i - sectionStart - 1);
                        if(!collection.TryGetValue(section, out values))
                        {
                            // No defined settings in the section.
                        }
                    }
                    else if (!isInName && contents[i] == '=')
                    {
                        // For "Key = abc", the name runs from the line start to '=' and is trimmed
                        // to "Key".
                        var name = contents.Substring(nameEnd, i - nameEnd).Trim();
                        isInName = true;

                        int valueEnd = i + 1;
                        // The value runs from just after '=' to the next line break or the end of
                        // the text. It is not trimmed, so "Key = abc" stores " abc".
                        for(; valueEnd < len && (contents[valueEnd] != '\r' && contents[valueEnd] != '\n'); valueEnd++) { }
                        // Assigning Value converts the raw string to the property's declared type
                        // through Convert.
                        values[name].Value = contents.Substring(i + 1, valueEnd - i - 1);

                        if (section.EndsWith("[]"))
                        {

                        }
                    }
                }
            }
            private void Refresh()
            {
            }
            private void Save()
            {
            }

        }
        public class IniSettingsBase
        {
            public IniSettingsBase(string sectionName) { Name = sectionName; }
            public string Name { get; }

            public IniPropertyCollection Properties { get; }
        }
        /// <summary>
        /// A lookup for a name that was never added returns null rather than throwing.
        /// </summary>
        public class IniPropertyCollection
        {
            private Hashtable innerHashtable;

            public IniPropertyCollection() => innerHashtable = new Hashtable();

            public IniPropertyValue this[string key]
            {
                get => (IniPropertyValue)innerHashtable[key];
                set => innerHashtable[key] = value;
            }
        }
        /// <summary>
        /// Holds one setting's name, type, optional explicit value and default. The default is used
        /// whenever no explicit value is stored.
        /// </summary>
        public class IniPropertyValue
        {
            string _name;
            Type _valueType;
            object _value;
            object _defaultValue;

            public IniPropertyValue(string name, Type valueType, object defaultValue) : this(name, valueType, defaultValue, null) { }
            public IniPropertyValue(string name, Type valueType, object defaultValue, object value)
            {
                _name = name;
                _valueType = valueType;
                // A null default is replaced by the type's empty value, while a null explicit
                // value stays null and so falls back to the default.
                _defaultValue = Convert(valueType, defaultValue, true);
                _value = Convert(valueType, value, false);
            }
            public string Name => _name;
            public Type ValueType => _valueType;
            /// <summary>
            /// Setting null clears the explicit value, which makes the getter return the default
            /// again.
            /// </summary>
            public object Value { get => _value ?? _defaultValue; set => _value = Convert(_valueType, value); }
            public object DefaultValue { get => _defaultValue; set => _defaultValue = Convert(_valueType, value, true); }
            /// <summary>
            /// This is true only when the stored value equals the default. When the default is
            /// non-null and no explicit value is set, Equals(null) gives false, so it is false
            /// after Reset.
            /// </summary>
            public bool UseDefaultValue => _defaultValue?.Equals(_value) ?? _defaultValue == _value;
            /// <summary>
            /// Only StringCollection settings accept items, and a collection is created on first
            /// use. For any other type the call does nothing.
            /// </summary>
            public void Add(params string[] value)
            {
                if(_valueType == typeof(StringCollection))
                {
                    if(!(_value is StringCollection collectionValue))
                    {
                        _value = collectionValue = new StringCollection();
                    }
                    collectionValue.AddRange(value);
                }
            }
            public void Reset() => _value = null;

            /// <summary>Converts the value to format of the type.</summary>
            /// <param name="type">The data type.</param>
            /// <param name="value">The value to convert.</param>
            /// <param name="isDefault">If <c>true</c>, <paramref name="value"/> is a default value.</param>
            private static object Convert(Type type, object value, bool isDefault = false)
            {
                // A null default becomes the type's empty value: "" for string, 0 for int, false
                // for bool, default(DateTime) for DateTime, and null for StringCollection. Any
                // other type falls through to the exception.
                if (value == null)
                {
                    if (!isDefault)// Return the given value when it's not a default value.
                    {
                        return value;
                    }
                    // otherwise the given value is nullish, so check by type.
                    if (type == typeof(string))
                    {
                        return string.Empty;
                    }
                    if (type == typeof(int))
                    {
                        return 0;
                    }
                    if (type == typeof(bool))
                    {
                        return false;
                    }
                    if (type == typeof(DateTime))
                    {
                        return (DateTime)default;
                    }
                    if (type == typeof(StringCollection))
                    {
                        return null;
                    }
                }
                else
                {
                    // Used for mixing and matching value type for value string and collection
                    if (value is string valueString)
                    {
                        if (type == typeof(string))
                        {
                            return valueString ?? string.Empty;
                        }
                        if (type == typeof(int))
                        {
                            return valueString == null || valueString == string.Empty ? 0 : int.Parse(valueString);
                        }
                        if (type == typeof(bool))
                        {
                            return valueString != null && valueString != string.Empty && bool.Parse(valueString);
                        }
                        if (type == typeof(DateTime))
                        {
                            return valueString == null || valueString == string.Empty ? (DateTime)default : DateTime.Parse(valueString);
                        }
                        if (type == typeof(StringCollection))
                        {
                            // sholdn't normaly happen
                            return valueString != null && valueString != string.Empty ? ConvertToCollection(new[] { valueString }) : null;
                        }
                    }
                    else
                    // Make sure the value is the correct type, in case user mix-and-matches value array of absent (?).
                    {
                        // A non-string value passes through only when its runtime type matches
                        // exactly. A sequence of strings is copied into a new StringCollection,
                        // and anything else throws ArgumentException.
                        if (value.GetType() == type)
                        {
                            return value;
                        }
                        if (type == typeof(StringCollection)){
                            if(value is IEnumerable<string> IEnumerableValue)
                            {
                                return ConvertToCollection(IEnumerableValue);
                            }
                        }
                    }
                }

                throw new ArgumentException();
            }

            /// <summary>Converts a sequence of strings into a <see cref="StringCollection"/>.</summary>
            /// <param name="items">The strings from which a <see cref="StringCollection"/> instance is created.</param>
            /// <returns>A <see cref="StringCollection"/> object containing the <paramref name="items"/>.</returns>
            private static StringCollection ConvertToCollection(IEnumerable<string> items)
            {
                StringCollection stringCollection = new StringCollection();
                // ToArray is needed because AddRange takes an array rather than a sequence.
                stringCollection.AddRange(items.ToArray());
                return stringCollection;
            }

        }
    }

}
