/*
 * Resolves each piece of interface text through one lookup. A property getter passes its own name
 * to GetValue, which looks for a matching entry in a user translation file for the thread's
 * current UI culture. When GetValue yields null, the getter falls back to its built-in Strings
 * member. GetValue keeps isLoaded, values, resourceCulture and IsOutdated as shared static state,
 * reads the file at most once per culture object, and clears all four together when the culture
 * reference changes. The file's header version decides both whether its entries are used and
 * whether IsOutdated is raised. GetString runs the same lookup for keys chosen at run time and
 * ends with the key itself.
 */
namespace Sims4TrayImporter
{
    using Sims4TrayImporter.Localization;
    using Sims4TrayImporter.Runtime.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Resources;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Supplies interface text, preferring a user-installed translation file for the current UI
    /// culture and falling back to the built-in Strings resources. All state is static and shared.
    /// It is one cache for one culture at a time, rebuilt whenever the thread's current UI culture
    /// object changes.
    /// </summary>
    internal class StringsLocale
    {
        /// <summary>
        /// True once a load attempt has finished for resourceCulture, whatever its result. It is
        /// reset together with values and IsOutdated whenever the culture changes.
        /// </summary>
        private static bool isLoaded;
        /// <summary>
        /// Entries from the active translation file. Null means either "not tried yet" (isLoaded
        /// false) or "no usable translation" (isLoaded true).
        /// </summary>
        private static Dictionary<string, string> values;
        /// <summary>
        /// The culture that the cached values belong to. It is compared by reference against
        /// CultureInfo.CurrentUICulture on every lookup.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Every member is static. Instances carry no state of their own.
        /// </summary>
        internal StringsLocale()
        {
        }

        /// <summary>
        /// True when the user translation for the current culture has no version or is older than
        /// the app's major.minor. It says nothing about whether the file's entries are in use:
        /// files from 1.4 up are still used when outdated. It is cleared on a culture change and
        /// after a load failure.
        /// </summary>
        public static bool IsOutdated { get; private set; }

        /// <summary>
        /// EditorBrowsableState.Advanced only affects how editors list this member. The getter and
        /// setter below behave the same whether or not it is shown.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            // Reading Culture never loads a file and never touches the cache. It only reports a
            // culture. Right after GetValue resets its state, it equals
            // CultureInfo.CurrentUICulture, because resourceCulture has just been set from it.
            get
            {
                // With no culture stored, this reports the thread's current UI culture, so the
                // first lookup in GetValue finds the locale for that culture.
                return resourceCulture ?? CultureInfo.CurrentUICulture;
            }
            // Assigning the very object that CultureInfo.CurrentUICulture returns clears the
            // cache, and the reference check in GetValue then sees no change. The next lookup
            // still rereads the file, because values is null and isLoaded is false. Assigning null
            // or any other object also clears the cache, but the next GetValue call replaces the
            // stored reference with the current UI culture. In either case, the practical effect
            // of the setter is a forced reload on the next lookup.
            set
            {
                // Setting the same instance again keeps the cache. Only a different reference
                // clears it.
                if (!ReferenceEquals(value, resourceCulture))
                {
                    // Example: resourceCulture holds an fr-FR object and a de-DE object is
                    // assigned. The de-DE object is stored here and the fr-FR entries are dropped
                    // below. The next GetValue then compares this de-DE object, by reference, with
                    // CultureInfo.CurrentUICulture.
                    resourceCulture = value;
                    // All three pieces of cached state are cleared together, so the next lookup
                    // reads the file for the new culture from scratch.
                    if (isLoaded)
                        isLoaded = false;
                    // The null check only skips a redundant write. The result is the same as
                    // assigning null unconditionally: the next lookup finds values null and
                    // isLoaded false, and so reads the file.
                    if (values != null)
                        values = null;
                    // Clearing the flag here means a warning raised for the previous language
                    // stops being reported as soon as the culture object is replaced, even before
                    // any file for the new culture has been read.
                    if (IsOutdated)
                        IsOutdated = false;
                }
            }
        }

        /// <summary>
        /// Returns the translated text for a property name, or null when no user translation is
        /// active or the name is not in it. Callers must supply their own fallback for null. It is
        /// called from the property getters with no argument, so name is the getter's property
        /// name.
        /// </summary>
        private static string GetValue([CallerMemberName]string name = null)
        {
            // The cache belongs to one CultureInfo instance, compared by reference rather than by
            // name. If the thread's current UI culture is any other object, even one with the same
            // name, every cached piece of state is dropped and the translation file is read again.
            // A culture stored through the Culture setter therefore lasts only until the next
            // lookup, unless it is the very instance that CultureInfo.CurrentUICulture returns.
            if (!ReferenceEquals(CultureInfo.CurrentUICulture, resourceCulture))
            {
                // Reset everything before adopting the new culture. Stale entries or a stale
                // outdated flag from the previous language must not outlive the switch. isLoaded
                // must go back to false, or the branch below would return null without reading the
                // new language's file.
                isLoaded = false;
                // Dropping the reference means none of the previous language's entries can be
                // returned for the new culture, even for keys the new file lacks. Those keys fall
                // back to the built-in text instead.
                values = null;
                // This reset matters for cultures whose locale is not in CommonData. That branch
                // never assigns IsOutdated, so without this line such a culture would keep
                // reporting the previous language's outdated state.
                IsOutdated = false;
                // The culture is stored last, after the reset. The Culture getter used by
                // FindLocale below then reports the thread's current UI culture.
                resourceCulture = CultureInfo.CurrentUICulture;
            }
            // values stays null in two cases: nothing has been tried yet for this culture, or the
            // attempt produced no usable entries. isLoaded tells the two apart.
            if (values == null)
            {
                // Only the first lookup after a culture change tries to read the file. After that,
                // isLoaded is true and a null values means "use built-in text", so a missing,
                // rejected or failing translation file is not retried on every property read.
                if (!isLoaded)
                {
                    // FindLocale, the file load and the version comparison all run inside this
                    // try. A failure at any of these steps ends the load attempt quietly instead
                    // of reaching the property getter that triggered it, and that getter, like
                    // every later one for this culture, shows built-in text.
                    try
                    {
                        // The locale is looked up by culture name, such as "fr-FR". Culture
                        // resolves to resourceCulture, which the block above has just set to the
                        // current UI culture.
                        var localeInfo = LocaleManager.Default.FindLocale(Culture.Name);
                        // Only a user-installed translation is read from disk here. Any other
                        // location leaves values null, so every property falls through to the
                        // built-in Strings resources.
                        if (localeInfo.Location == LocaleManager.LocaleLocation.CommonData)
                        {
                            // The file is expected in LocaleManager.Default.CustomLocalePath under
                            // the name that FindLocale reported. Path.Combine does not check that
                            // the file exists, so a missing file shows up as an exception from
                            // LocaleFile.Load and is absorbed by the catch below.
                            var localeFile = LocaleFile.Load(System.IO.Path.Combine(LocaleManager.Default.CustomLocalePath, localeInfo.FileName));
                            // A file with no version in its header cannot be matched to the app,
                            // so it is marked outdated and none of its entries are used.
                            if (!string.IsNullOrWhiteSpace(localeFile.Header.Version))
                            {
                                // Only major and minor count. Build and revision are dropped on
                                // both sides, so an app at 1.6.3 compares as 1.6. The two-argument
                                // Version constructor leaves build and revision undefined on both
                                // operands, which keeps CompareTo limited to major.minor.
                                var currentMinorVer = new Version(AppInfo.Version.Major, AppInfo.Version.Minor);
                                // Version.TryParse needs at least major.minor, so a header such as
                                // "2", or one containing letters, fails and becomes new Version(),
                                // which is 0.0. Traced with the app at 1.6: 0.0 is below 1.6 and
                                // below 1.4, so the entries are ignored and IsOutdated is set. A
                                // header of "1.5.2" parses, is cut to 1.5, and is kept but
                                // flagged. A header of "2.0" is above 1.6 and is accepted as
                                // current.
                                var localeMinorVer = Version.TryParse(localeFile.Header.Version, out Version localeVer)? new Version(localeVer.Major, localeVer.Minor): new Version();
                                // A file at or above the app's major.minor is current. With the
                                // app at 1.6, a file at 1.6 or 1.7 is accepted without a warning.
                                if (localeMinorVer.CompareTo(currentMinorVer) >= 0)
                                {
                                    // The flag is cleared explicitly. A file that is current for
                                    // this culture must not inherit the outdated state of an
                                    // earlier attempt.
                                    IsOutdated = false;
                                    // The dictionary from the file is used directly as the cache,
                                    // and property names are looked up in it as they stand.
                                    values = localeFile.Entries;
                                }
                                else
                                {
                                    // An older file is still used if it is at least 1.4. With the
                                    // app at 1.6, a 1.5 file supplies its entries but is flagged
                                    // outdated, so strings added later fall back to the built-in
                                    // text. A 1.3 file is flagged and ignored entirely.
                                    if (localeMinorVer.CompareTo(new Version(1, 4)) >= 0)
                                        values = localeFile.Entries;
                                    // Set in both sub-cases, whether or not the entries were kept.
                                    // IsOutdated reports that a translation is behind, not whether
                                    // any of it is shown.
                                    IsOutdated = true;
                                }
                            }
                            else
                            {
                                // A missing version counts as outdated even though no entries are
                                // loaded.
                                IsOutdated = true;
                            }
                            // The culture reference is brought back in line with the thread's
                            // current UI culture. The next call's reference check then sees no
                            // change and does not reload.
                            if (!ReferenceEquals(resourceCulture, CultureInfo.CurrentUICulture))
                                resourceCulture = CultureInfo.CurrentUICulture;
                        }
                    }
                    catch
                    {
                        // Any failure while finding, loading or comparing the file is swallowed.
                        // The user then sees built-in text with no outdated warning. values stays
                        // null unless the exception came after it was assigned.
                        IsOutdated = false;
                    }
                }
                else
                    return null;
                // Marked as attempted only after the try/catch. Success, rejection and failure all
                // count as "done for this culture", so the file is read at most once until the
                // culture changes.
                isLoaded = true;
                // With no usable translation, null tells the caller to use its own fallback.
                if (values == null)
                    return null;
            }
            // The key is the caller's member name, taken from CallerMemberName. Renaming a
            // property changes the key it looks up, and any translation file keyed by the old name
            // stops matching it. A name absent from the file gives null and the built-in text.
            if (values.TryGetValue(name, out string value))
                return value;
            // Reached when a translation is loaded but lacks this key. The cache is left
            // untouched, so other keys in the same file keep resolving, and only this one property
            // falls back to its built-in value.
            return null;
        }
        /// <summary>
        /// Lookup by an explicit key. It tries the user translation first, then the built-in
        /// resources in Strings.Culture, and finally returns the key itself, so a call with a
        /// non-null name never yields null. An unknown key shows up in the interface as its own
        /// name.
        /// </summary>
        internal static string GetString([CallerMemberName]string name = null)
        {
            // The resource manager is given Strings.Culture explicitly. The built-in fallback
            // follows that culture, which is separate from the culture this class tracks for user
            // files.
            return GetValue(name) ?? Strings.ResourceManager.GetString(name, Strings.Culture) ?? name;
        }
        /// <summary>
        /// Each property below follows one pattern: the user translation keyed by the property's
        /// own name, otherwise the built-in Strings member. Adding a string means adding it in both
        /// places under the same name.
        /// </summary>
        internal static string _defaultapp_ { get => GetValue() ?? Strings._defaultapp_; }
        /// <summary>
        /// The key includes the leading and trailing underscores. A file entry must therefore be
        /// spelled _defaultvalue_ to replace Strings._defaultvalue_. It is also a different key
        /// from DefaultValue further down, since the two differ by more than case.
        /// </summary>
        internal static string _defaultvalue_ { get => GetValue() ?? Strings._defaultvalue_; }
        /// <summary>
        /// Every read of this property calls GetValue again. Nothing is stored per property, so if
        /// the current UI culture object changes between two reads, the second read can return
        /// different text from the first.
        /// </summary>
        internal static string AppReports { get => GetValue() ?? Strings.AppReports; }
        /// <summary>
        /// Example with the app at 1.6: a file whose header says 1.6 and which contains Archive
        /// makes this getter return that entry. If the same file's header said 1.3, GetValue would
        /// return null and Strings.Archive would be shown.
        /// </summary>
        internal static string Archive { get => GetValue() ?? Strings.Archive; }
        /// <summary>
        /// Only a null from GetValue selects the built-in text. Any non-null entry from the file is
        /// returned unchanged, with no check of its content.
        /// </summary>
        internal static string AutoLocale { get => GetValue() ?? Strings.AutoLocale; }
        /// <summary>
        /// Bold, Bold_desc and Bold_desc2 are three independent keys. A file that translates Bold
        /// alone leaves both _desc properties on their built-in text.
        /// </summary>
        internal static string Bold { get => GetValue() ?? Strings.Bold; }
        /// <summary>
        /// The attributes on these properties are not read by GetValue, so lookup and fallback work
        /// the same for marked and unmarked entries.
        /// </summary>
        [UpdatedValue(" duplicate files, ", Timestamp = 2098183)]
        internal static string Bold_desc { get => GetValue() ?? Strings.Bold_desc; }
        /// <summary>
        /// This attribute has the same arguments as the one on Bold_desc. The two properties still
        /// resolve to different keys and different Strings members, so their texts can differ.
        /// </summary>
        [UpdatedValue(" duplicate files, ", Timestamp = 2098183)]
        internal static string Bold_desc2 { get => GetValue() ?? Strings.Bold_desc2; }
        /// <summary>
        /// Cancelling, Find_Cancelling and Progress_Cancelling are separate keys with separate
        /// built-in members. A translation for one of them leaves the other two unchanged.
        /// </summary>
        internal static string Cancelling { get => GetValue() ?? Strings.Cancelling; }
        /// <summary>
        /// Obsolete entries still resolve through the same lookup. Removing one also removes its
        /// key from anything that refers to it.
        /// </summary>
        [Obsolete]
        internal static string CanIRunThis { get => GetValue() ?? Strings.CanIRunThis; }
        /// <summary>
        /// If the first lookup after a culture change throws inside GetValue's try, this property
        /// and every other one return built-in text until the culture changes. isLoaded is already
        /// true by then, so the file is not read again.
        /// </summary>
        internal static string Category { get => GetValue() ?? Strings.Category; }
        /// <summary>
        /// Keys in the CC_ group are matched by full name, with no prefix or stem handling. A file
        /// entry named CC_Broken, for instance, would not serve CC_Brokens.
        /// </summary>
        internal static string CC_Brokens { get => GetValue() ?? Strings.CC_Brokens; }
        internal static string CC_Clones { get => GetValue() ?? Strings.CC_Clones; }
        internal static string CC_Conflicts { get => GetValue() ?? Strings.CC_Conflicts; }
        internal static string CC_Customs { get => GetValue() ?? Strings.CC_Customs; }
        internal static string CC_Duplicates { get => GetValue() ?? Strings.CC_Duplicates; }
        internal static string CC_Internals { get => GetValue() ?? Strings.CC_Internals; }
        internal static string CC_Matched { get => GetValue() ?? Strings.CC_Matched; }
        internal static string CC_Missing { get => GetValue() ?? Strings.CC_Missing; }
        internal static string CC_Modified { get => GetValue() ?? Strings.CC_Modified; }
        internal static string CC_Originals { get => GetValue() ?? Strings.CC_Originals; }
        internal static string CC_Overrides { get => GetValue() ?? Strings.CC_Overrides; }
        internal static string CC_Packs { get => GetValue() ?? Strings.CC_Packs; }
        /// <summary>
        /// CCFolders, Main_CC and the Menu_CC keys share letters, but that plays no part in
        /// resolution. Each is a separate dictionary lookup under its own exact name.
        /// </summary>
        internal static string CCFolders { get => GetValue() ?? Strings.CCFolders; }
        /// <summary>
        /// The attribute's string argument is neither returned nor compared. With no translation
        /// entry for CCInfos, the text shown is whatever Strings.CCInfos holds.
        /// </summary>
        [UpdatedValue("Infos", Timestamp = 1574166)]
        internal static string CCInfos { get => GetValue() ?? Strings.CCInfos; }
        internal static string ChangeLog { get => GetValue() ?? Strings.ChangeLog; }
        /// <summary>
        /// Cmd_Multi_Item, Cmd_Multi_Items, Cmd_Multi_NoItem and Cmd_Multi_NoPadding are four
        /// distinct keys. GetValue does no plural or variant selection among them, so the caller
        /// decides which property to read.
        /// </summary>
        internal static string Cmd_Multi_Item { get => GetValue() ?? Strings.Cmd_Multi_Item; }
        internal static string Cmd_Multi_Items { get => GetValue() ?? Strings.Cmd_Multi_Items; }
        internal static string Cmd_Multi_NoItem { get => GetValue() ?? Strings.Cmd_Multi_NoItem; }
        internal static string Cmd_Multi_NoPadding { get => GetValue() ?? Strings.Cmd_Multi_NoPadding; }
        /// <summary>
        /// Example with the app at 1.6 and a 1.5 file that contains Cmd_Add: this getter returns
        /// the file's text while IsOutdated is true. If the 1.5 file lacks Cmd_Add, Strings.Cmd_Add
        /// is shown under the same flag.
        /// </summary>
        internal static string Cmd_Add { get => GetValue() ?? Strings.Cmd_Add; }
        internal static string Cmd_Advanced { get => GetValue() ?? Strings.Cmd_Advanced; }
        internal static string Cmd_Cancel { get => GetValue() ?? Strings.Cmd_Cancel; }
        internal static string Cmd_Clear { get => GetValue() ?? Strings.Cmd_Clear; }
        internal static string Cmd_CollapseAll { get => GetValue() ?? Strings.Cmd_CollapseAll; }
        internal static string Cmd_CollapseOthers { get => GetValue() ?? Strings.Cmd_CollapseOthers; }
        internal static string Cmd_ContextEx { get => GetValue() ?? Strings.Cmd_ContextEx; }
        internal static string Cmd_Continue { get => GetValue() ?? Strings.Cmd_Continue; }
        /// <summary>
        /// Cmd_Copy, Copy and Gallery_Copy are looked up independently. Supplying one in a
        /// translation file does not affect the other two.
        /// </summary>
        internal static string Cmd_Copy { get => GetValue() ?? Strings.Cmd_Copy; }
        internal static string Cmd_CopyCCTo { get => GetValue() ?? Strings.Cmd_CopyCCTo; }
        internal static string Cmd_CopyEx { get => GetValue() ?? Strings.Cmd_CopyEx; }
        internal static string Cmd_CopyPath { get => GetValue() ?? Strings.Cmd_CopyPath; }
        /// <summary>
        /// Cmd_CopyTo and Cmd_CopyToEx differ only by a suffix, but they are separate keys with
        /// separate built-in members.
        /// </summary>
        internal static string Cmd_CopyTo { get => GetValue() ?? Strings.Cmd_CopyTo; }
        internal static string Cmd_CopyToEx { get => GetValue() ?? Strings.Cmd_CopyToEx; }
        internal static string Cmd_Default { get => GetValue() ?? Strings.Cmd_Default; }
        internal static string Cmd_Delete { get => GetValue() ?? Strings.Cmd_Delete; }
        internal static string Cmd_Edit { get => GetValue() ?? Strings.Cmd_Edit; }
        internal static string Cmd_ExpandAll { get => GetValue() ?? Strings.Cmd_ExpandAll; }
        internal static string Cmd_ExpandOthers { get => GetValue() ?? Strings.Cmd_ExpandOthers; }
        internal static string Cmd_Export { get => GetValue() ?? Strings.Cmd_Export; }
        /// <summary>
        /// Cmd_ExportWithCC is unrelated to the obsolete Main_ExportWithCC as far as lookup goes.
        /// Each needs its own entry in a translation file.
        /// </summary>
        internal static string Cmd_ExportWithCC { get => GetValue() ?? Strings.Cmd_ExportWithCC; }
        internal static string Cmd_FiltersEdit { get => GetValue() ?? Strings.Cmd_FiltersEdit; }
        internal static string Cmd_FiltersRemove { get => GetValue() ?? Strings.Cmd_FiltersRemove; }
        internal static string Cmd_Find { get => GetValue() ?? Strings.Cmd_Find; }
        internal static string Cmd_Help { get => GetValue() ?? Strings.Cmd_Help; }
        /// <summary>
        /// The first property read after the current UI culture object changes pays for the file
        /// load. Reads that follow in the same culture, such as this one, only hit the cached
        /// dictionary.
        /// </summary>
        internal static string Cmd_Import { get => GetValue() ?? Strings.Cmd_Import; }
        internal static string Cmd_IncludeCC { get => GetValue() ?? Strings.Cmd_IncludeCC; }
        internal static string Cmd_MainSettings { get => GetValue() ?? Strings.Cmd_MainSettings; }
        internal static string Cmd_MoveToEx { get => GetValue() ?? Strings.Cmd_MoveToEx; }
        internal static string Cmd_MoveToFolder { get => GetValue() ?? Strings.Cmd_MoveToFolder; }
        internal static string Cmd_MoveToRecycleBin { get => GetValue() ?? Strings.Cmd_MoveToRecycleBin; }
        internal static string Cmd_OpenFolder { get => GetValue() ?? Strings.Cmd_OpenFolder; }
        internal static string Cmd_OpenWith { get => GetValue() ?? Strings.Cmd_OpenWith; }
        internal static string Cmd_OpenWithX { get => GetValue() ?? Strings.Cmd_OpenWithX; }
        internal static string Cmd_Properties { get => GetValue() ?? Strings.Cmd_Properties; }
        /// <summary>
        /// If LocaleManager reports a location other than CommonData for the current culture, this
        /// property and every other one read Strings directly. That holds even if a file with a
        /// matching name sits under CustomLocalePath.
        /// </summary>
        internal static string Cmd_Quit { get => GetValue() ?? Strings.Cmd_Quit; }
        internal static string Cmd_Rebuild { get => GetValue() ?? Strings.Cmd_Rebuild; }
        internal static string Cmd_Refresh { get => GetValue() ?? Strings.Cmd_Refresh; }
        internal static string Cmd_Remove { get => GetValue() ?? Strings.Cmd_Remove; }
        internal static string Cmd_RemoveConflicts { get => GetValue() ?? Strings.Cmd_RemoveConflicts; }
        internal static string Cmd_Replace { get => GetValue() ?? Strings.Cmd_Replace; }
        internal static string Cmd_ReplaceImageWith { get => GetValue() ?? Strings.Cmd_ReplaceImageWith; }
        /// <summary>
        /// The lookup for Cmd_ResetCache has no connection to the static cache in this class.
        /// Reading it neither clears values nor resets isLoaded.
        /// </summary>
        internal static string Cmd_ResetCache { get => GetValue() ?? Strings.Cmd_ResetCache; }
        internal static string Cmd_Restore { get => GetValue() ?? Strings.Cmd_Restore; }
        internal static string Cmd_Save { get => GetValue() ?? Strings.Cmd_Save; }
        internal static string Cmd_SaveImageAs { get => GetValue() ?? Strings.Cmd_SaveImageAs; }
        internal static string Cmd_SaveImages { get => GetValue() ?? Strings.Cmd_SaveImages; }
        internal static string Cmd_SavePortraits { get => GetValue() ?? Strings.Cmd_SavePortraits; }
        internal static string Cmd_SaveImagesTraitsPacks { get => GetValue() ?? Strings.Cmd_SaveImagesTraitsPacks; }
        internal static string Cmd_SelectFiles { get => GetValue() ?? Strings.Cmd_SelectFiles; }
        internal static string Cmd_Share { get => GetValue() ?? Strings.Cmd_Share; }
        internal static string Cmd_ShowDetails { get => GetValue() ?? Strings.Cmd_ShowDetails; }
        internal static string Cmd_OpenContainingFolder { get => GetValue() ?? Strings.Cmd_OpenContainingFolder; }
        /// <summary>
        /// Column_Date, Date, DlgUpdate_Date and GenView_Date are four separate keys. Translating
        /// Date does not change the other three.
        /// </summary>
        internal static string Column_Date { get => GetValue() ?? Strings.Column_Date; }
        internal static string Column_DateModified { get => GetValue() ?? Strings.Column_DateModified; }
        internal static string Column_FileName { get => GetValue() ?? Strings.Column_FileName; }
        internal static string Column_FilePath { get => GetValue() ?? Strings.Column_FilePath; }
        internal static string Column_FileSize { get => GetValue() ?? Strings.Column_FileSize; }
        internal static string Column_Folder { get => GetValue() ?? Strings.Column_Folder; }
        internal static string Column_Homepage { get => GetValue() ?? Strings.Column_Homepage; }
        internal static string Column_ID { get => GetValue() ?? Strings.Column_ID; }
        internal static string Column_Priority { get => GetValue() ?? Strings.Column_Priority; }
        internal static string Column_Resources { get => GetValue() ?? Strings.Column_Resources; }
        internal static string Column_Status { get => GetValue() ?? Strings.Column_Status;  }
        internal static string Column_Type { get => GetValue() ?? Strings.Column_Type; }
        /// <summary>
        /// Compression and CompressionLevels are independent entries. A file may supply either one,
        /// both or neither, and each missing one falls back on its own.
        /// </summary>
        internal static string Compression { get => GetValue() ?? Strings.Compression; }
        internal static string CompressionLevels { get => GetValue() ?? Strings.CompressionLevels; }
        /// <summary>
        /// The key is config_Broken exactly as spelled here, lower-case prefix included. GetValue
        /// passes the caller's name to the dictionary with no change of case.
        /// </summary>
        internal static string config_Broken { get => GetValue() ?? Strings.config_Broken; }
        internal static string Conflicts { get => GetValue() ?? Strings.Conflicts; }
        internal static string ConflictResult { get => GetValue() ?? Strings.ConflictResult; }
        internal static string ConflictResult2 { get => GetValue() ?? Strings.ConflictResult2; }
        internal static string ConflictTimestamp { get => GetValue() ?? Strings.ConflictTimestamp; }
        /// <summary>
        /// Upper-case suffixes such as ALL, BP, HH, MAXIS, ME and RO stay part of the keys as
        /// written. GetValue does not normalise the name before TryGetValue.
        /// </summary>
        internal static string ContentFilter_ALL { get => GetValue() ?? Strings.ContentFilter_ALL; }
        internal static string ContentFilter_BP { get => GetValue() ?? Strings.ContentFilter_BP; }
        internal static string ContentFilter_ChangeUserName { get => GetValue() ?? Strings.ContentFilter_ChangeUserName; }
        internal static string ContentFilter_HH { get => GetValue() ?? Strings.ContentFilter_HH; }
        internal static string ContentFilter_ImNotUserX { get => GetValue() ?? Strings.ContentFilter_ImNotUserX; }
        internal static string ContentFilter_MAXIS { get => GetValue() ?? Strings.ContentFilter_MAXIS; }
        internal static string ContentFilter_ME { get => GetValue() ?? Strings.ContentFilter_ME; }
        /// <summary>
        /// ContentFilter_ME2 and ContentFilter_OTHERS2 are keys of their own. They do not inherit
        /// text from ContentFilter_ME or ContentFilter_OTHERS when the file lacks them.
        /// </summary>
        internal static string ContentFilter_ME2 { get => GetValue() ?? Strings.ContentFilter_ME2; }
        internal static string ContentFilter_OTHERS { get => GetValue() ?? Strings.ContentFilter_OTHERS; }
        internal static string ContentFilter_OTHERS2 { get => GetValue() ?? Strings.ContentFilter_OTHERS2; }
        internal static string ContentFilter_RO { get => GetValue() ?? Strings.ContentFilter_RO; }
        internal static string ContentFilter_Search { get => GetValue() ?? Strings.ContentFilter_Search; }
        internal static string Copy { get => GetValue() ?? Strings.Copy; }
        internal static string CopyFileName { get => GetValue() ?? Strings.CopyFileName; }
        internal static string CopyPath { get => GetValue() ?? Strings.CopyPath; }
        /// <summary>
        /// Example: a file with no version in its header leaves values null and sets IsOutdated.
        /// Created then returns Strings.Created, even if the file contains a Created entry.
        /// </summary>
        internal static string Created { get => GetValue() ?? Strings.Created; }
        internal static string Creator { get => GetValue() ?? Strings.Creator; }
        
        /// <summary>
        /// Marked both obsolete and NotUsed. The getter still works like every other.
        /// </summary>
        [Obsolete, NotUsed]
        internal static string CreatorSwitcher { get => GetValue() ?? Strings.CreatorSwitcher; }
        /// <summary>
        /// Unlike CreatorSwitcher above, these two carry no attributes. Each still needs its own
        /// file entry to be translated.
        /// </summary>
        internal static string CreatorSwitcherMsgText { get => GetValue() ?? Strings.CreatorSwitcherMsgText; }
        internal static string CreatorSwitcherMsgTitle { get => GetValue() ?? Strings.CreatorSwitcherMsgTitle; }
        internal static string Date { get => GetValue() ?? Strings.Date; }
        internal static string Default { get => GetValue() ?? Strings.Default; }
        /// <summary>
        /// DefaultValue and _defaultvalue_ are unrelated keys and resolve to different Strings
        /// members.
        /// </summary>
        internal static string DefaultValue { get => GetValue() ?? Strings.DefaultValue; }
        internal static string Delete { get => GetValue() ?? Strings.Delete; }
        /// <summary>
        /// DEPENDENCIES and DEPENDENCIES_NOTFOUND are looked up in upper case as written.
        /// </summary>
        internal static string DEPENDENCIES { get => GetValue() ?? Strings.DEPENDENCIES; }
        internal static string DEPENDENCIES_NOTFOUND { get => GetValue() ?? Strings.DEPENDENCIES_NOTFOUND; }
        internal static string DisplayMode1 { get => GetValue() ?? Strings.DisplayMode1; }
        internal static string DisplayMode2 { get => GetValue() ?? Strings.DisplayMode2; }
        /// <summary>
        /// The Dlg_Btn keys below are resolved one by one. A translation file covering only some of
        /// them leaves the rest on built-in text, so buttons in one dialog can show mixed
        /// languages.
        /// </summary>
        internal static string Dlg_BtnApply { get => GetValue() ?? Strings.Dlg_BtnApply; }
        internal static string Dlg_BtnAuto { get => GetValue() ?? Strings.Dlg_BtnAuto; }
        internal static string Dlg_BtnBack { get => GetValue() ?? Strings.Dlg_BtnBack; }
        internal static string Dlg_BtnBrowse { get => GetValue() ?? Strings.Dlg_BtnBrowse; }
        internal static string Dlg_BtnCancel { get => GetValue() ?? Strings.Dlg_BtnCancel; }
        internal static string Dlg_BtnClose { get => GetValue() ?? Strings.Dlg_BtnClose; }
        /// <summary>
        /// Dlg_BtnOk and DlgAbout_btnOk are different keys, even apart from case, so each needs its
        /// own translation.
        /// </summary>
        internal static string Dlg_BtnOk { get => GetValue() ?? Strings.Dlg_BtnOk; }
        internal static string Dlg_BtnSave { get => GetValue() ?? Strings.Dlg_BtnSave; }
        internal static string Dlg_BtnSelectAll { get => GetValue() ?? Strings.Dlg_BtnSelectAll; }
        internal static string Dlg_BtnSelectAll2 { get => GetValue() ?? Strings.Dlg_BtnSelectAll2; }
        /// <summary>
        /// Properties in the DlgAbout_ group resolve against the same cached dictionary as the
        /// rest. There is no per-dialog file or section.
        /// </summary>
        internal static string DlgAbout_AppDesc { get => GetValue() ?? Strings.DlgAbout_AppDesc; }
        internal static string DlgAbout_btnBack { get => GetValue() ?? Strings.DlgAbout_btnBack; }
        internal static string DlgAbout_btnCredits { get => GetValue() ?? Strings.DlgAbout_btnCredits; }
        internal static string DlgAbout_btnOk { get => GetValue() ?? Strings.DlgAbout_btnOk; }
        internal static string DlgAbout_CreateBy { get => GetValue() ?? Strings.DlgAbout_CreateBy; }
        internal static string DlgAbout_Note { get => GetValue() ?? Strings.DlgAbout_Note; }
        internal static string DlgAbout_Support { get => GetValue() ?? Strings.DlgAbout_Support; }
        internal static string DlgAbout_Thanks { get => GetValue() ?? Strings.DlgAbout_Thanks; }
        internal static string DlgAbout_ThanksNote { get => GetValue() ?? Strings.DlgAbout_ThanksNote; }
        internal static string DlgAbout_Title { get => GetValue() ?? Strings.DlgAbout_Title; }
        /// <summary>
        /// The NotUsed attribute has no effect on GetValue. This getter returns a translated or
        /// built-in value like any other.
        /// </summary>
        [NotUsed]
        internal static string DlgAbout_Url { get => GetValue() ?? Strings.DlgAbout_Url; }
        [NotUsed]
        internal static string DlgAppUp_Changelog { get => GetValue() ?? Strings.DlgAppUp_Changelog; }
        /// <summary>
        /// Attribute order, [NotUsed, Obsolete] here and [Obsolete, NotUsed] on CreatorSwitcher,
        /// makes no difference to lookup.
        /// </summary>
        [NotUsed, Obsolete]
        internal static string DlgAppUp_Close { get => GetValue() ?? Strings.DlgAppUp_Close; }
        [NotUsed]
        internal static string DlgAppUp_Content { get => GetValue() ?? Strings.DlgAppUp_Content; }
        [NotUsed]
        internal static string DlgAppUp_Download { get => GetValue() ?? Strings.DlgAppUp_Download; }
        [NotUsed]
        internal static string DlgAppUp_MoreInfo { get => GetValue() ?? Strings.DlgAppUp_MoreInfo; }
        [NotUsed]
        internal static string DlgAppUp_ShowChangelog { get => GetValue() ?? Strings.DlgAppUp_ShowChangelog; }
        [NotUsed]
        internal static string DlgAppUp_Title { get => GetValue() ?? Strings.DlgAppUp_Title; }
        internal static string DlgCCPath_Add { get => GetValue() ?? Strings.DlgCCPath_Add; }
        /// <summary>
        /// DlgCCPath_Remove keeps its own key, so a translation file can still hold an entry for
        /// it. Its getter returns that entry when the file is in use.
        /// </summary>
        [Obsolete]
        internal static string DlgCCPath_Remove { get => GetValue() ?? Strings.DlgCCPath_Remove; }
        [Obsolete]
        internal static string DlgConflicts_Favorites { get => GetValue() ?? Strings.DlgConflicts_Favorites; }
        /// <summary>
        /// A numbered successor such as DlgConflicts_Favorites2 is a new key. Translations made for
        /// DlgConflicts_Favorites are not carried over, so built-in text appears until the file
        /// adds the new name.
        /// </summary>
        internal static string DlgConflicts_Favorites2 { get => GetValue() ?? Strings.DlgConflicts_Favorites2; }
        internal static string DlgConflicts_FiltersTitle { get => GetValue() ?? Strings.DlgConflicts_FiltersTitle; }
        internal static string DlgConflicts_Intro { get => GetValue() ?? Strings.DlgConflicts_Intro; }
        internal static string DlgConflicts_Multiselect { get => GetValue() ?? Strings.DlgConflicts_Multiselect; }
        [Obsolete]
        internal static string DlgConflicts_Notice { get => GetValue() ?? Strings.DlgConflicts_Notice; }
        /// <summary>
        /// DlgConflicts_Notice1 and DlgConflicts_Notice2 are looked up separately from the obsolete
        /// DlgConflicts_Notice. A file holding only the old name does not cover them.
        /// </summary>
        internal static string DlgConflicts_Notice1 { get => GetValue() ?? Strings.DlgConflicts_Notice1; }
        internal static string DlgConflicts_Notice2 { get => GetValue() ?? Strings.DlgConflicts_Notice2; }
        internal static string DlgConflicts_OnlySelected { get => GetValue() ?? Strings.DlgConflicts_OnlySelected; }
        internal static string DlgConflicts_ResTypes { get => GetValue() ?? Strings.DlgConflicts_ResTypes; }
        /// <summary>
        /// DlgDemoImp_Cmd1Desc and DlgDemoImp_Cmd1Text are distinct keys, even though the only
        /// difference is their last word.
        /// </summary>
        internal static string DlgDemoImp_Cmd1Desc { get => GetValue() ?? Strings.DlgDemoImp_Cmd1Desc; }
        internal static string DlgDemoImp_Cmd1Text { get => GetValue() ?? Strings.DlgDemoImp_Cmd1Text; }
        [Obsolete]
        internal static string DlgDemoImp_Cmd2Desc { get => GetValue() ?? Strings.DlgDemoImp_Cmd2Desc; }
        internal static string DlgDemoImp_Cmd2Text { get => GetValue() ?? Strings.DlgDemoImp_Cmd2Text; }
        internal static string DlgDemoImp_Desc { get => GetValue() ?? Strings.DlgDemoImp_Desc; }
        internal static string DlgDemoImp_Instruction { get => GetValue() ?? Strings.DlgDemoImp_Instruction; }
        internal static string DlgDemoImp_More { get => GetValue() ?? Strings.DlgDemoImp_More; }
        internal static string DlgDemoImp_Title { get => GetValue() ?? Strings.DlgDemoImp_Title; }
        /// <summary>
        /// DlgEdit_Bathrooms and GenView_TipBathrooms are independent entries despite the shared
        /// word.
        /// </summary>
        internal static string DlgEdit_Bathrooms { get => GetValue() ?? Strings.DlgEdit_Bathrooms; }
        internal static string DlgEdit_Bedrooms { get => GetValue() ?? Strings.DlgEdit_Bedrooms; }
        internal static string DlgEdit_Caption { get => GetValue() ?? Strings.DlgEdit_Caption; }
        internal static string DlgEdit_CreatedBy { get => GetValue() ?? Strings.DlgEdit_CreatedBy; }
        internal static string DlgEdit_Description { get => GetValue() ?? Strings.DlgEdit_Description; }
        internal static string DlgEdit_Details { get => GetValue() ?? Strings.DlgEdit_Details; }
        internal static string DlgEdit_Disclaimer { get => GetValue() ?? Strings.DlgEdit_Disclaimer; }
        [Obsolete]
        internal static string DlgEdit_Footer_Advanced { get => GetValue() ?? Strings.DlgEdit_Footer_Advanced; }
        internal static string DlgEdit_Footer_Backup { get => GetValue() ?? Strings.DlgEdit_Footer_Backup; }
        [Obsolete]
        internal static string DlgEdit_Footer_Cancel { get => GetValue() ?? Strings.DlgEdit_Footer_Cancel; }
        [Obsolete]
        internal static string DlgEdit_Footer_Help { get => GetValue() ?? Strings.DlgEdit_Footer_Help; }
        [Obsolete]
        internal static string DlgEdit_Footer_Save { get => GetValue() ?? Strings.DlgEdit_Footer_Save; }
        internal static string DlgEdit_FrontSide { get => GetValue() ?? Strings.DlgEdit_FrontSide; }
        internal static string DlgEdit_HasCC { get => GetValue() ?? Strings.DlgEdit_HasCC; }
        internal static string DlgEdit_HasCCImage { get => GetValue() ?? Strings.DlgEdit_HasCCImage; }
        internal static string DlgEdit_HashTags { get => GetValue() ?? Strings.DlgEdit_HashTags; }
        internal static string DlgEdit_Header_Description { get => GetValue() ?? Strings.DlgEdit_Header_Description; }
        internal static string DlgEdit_Header_Instruction { get => GetValue() ?? Strings.DlgEdit_Header_Instruction; }
        internal static string DlgEdit_Misc { get => GetValue() ?? Strings.DlgEdit_Misc; }
        internal static string DlgEdit_ModifiedBy { get => GetValue() ?? Strings.DlgEdit_ModifiedBy; }
        internal static string DlgEdit_MsgDone { get => GetValue() ?? Strings.DlgEdit_MsgDone; }
        internal static string DlgEdit_MsgDone_Title { get => GetValue() ?? Strings.DlgEdit_MsgDone_Title; }
        /// <summary>
        /// The Obsolete message is a string inside the attribute only. GetValue never reads it, and
        /// this getter still returns text for DlgEdit_MsgDoneError.
        /// </summary>
        [Obsolete("Use DlgEdit_MsgDoneError2 instead")]
        internal static string DlgEdit_MsgDoneError { get => GetValue() ?? Strings.DlgEdit_MsgDoneError; }
        internal static string DlgEdit_MsgDoneError2 { get => GetValue() ?? Strings.DlgEdit_MsgDoneError2; }
        /// <summary>
        /// As with the other UpdatedValue entries, the attribute's string is not the fallback. When
        /// the file lacks this key, the fallback is Strings.DlgEdit_MsgDoneError2NotSaved.
        /// </summary>
        [UpdatedValue("No files was modified.", Timestamp = 2101283)]
        internal static string DlgEdit_MsgDoneError2NotSaved { get => GetValue() ?? Strings.DlgEdit_MsgDoneError2NotSaved; }
        internal static string DlgEdit_MsgDoneError2Restore { get => GetValue() ?? Strings.DlgEdit_MsgDoneError2Restore; }
        /// <summary>
        /// DlgEdit_MsgSorry, DlgEdit_MsgSorry2 and their _Title keys are four separate lookups.
        /// Translating the obsolete name does not fill the newer ones.
        /// </summary>
        [Obsolete("Use DlgEdit_MsgSorry2 instead")]
        internal static string DlgEdit_MsgSorry { get => GetValue() ?? Strings.DlgEdit_MsgSorry; }
        internal static string DlgEdit_MsgSorry_Title { get => GetValue() ?? Strings.DlgEdit_MsgSorry_Title; }
        internal static string DlgEdit_MsgSorry2 { get => GetValue() ?? Strings.DlgEdit_MsgSorry2; }
        internal static string DlgEdit_MsgSorry2_Title { get => GetValue() ?? Strings.DlgEdit_MsgSorry2_Title; }
        [Obsolete]
        internal static string DlgEdit_Name { get => GetValue() ?? Strings.DlgEdit_Name; }
        /// <summary>
        /// DlgEdit_Outdated_MessageOLD ends in OLD but is not marked Obsolete. It resolves like any
        /// other key.
        /// </summary>
        internal static string DlgEdit_Outdated_Message { get => GetValue() ?? Strings.DlgEdit_Outdated_Message; }
        internal static string DlgEdit_Outdated_MessageOLD { get => GetValue() ?? Strings.DlgEdit_Outdated_MessageOLD; }
        internal static string DlgEdit_Outdated_Title { get => GetValue() ?? Strings.DlgEdit_Outdated_Title; }
        [Obsolete]
        internal static string DlgEdit_RemoveCreator { get => GetValue() ?? Strings.DlgEdit_RemoveCreator; }
        internal static string DlgEdit_SwitchCreators { get => GetValue() ?? Strings.DlgEdit_SwitchCreators; }
        [Obsolete]
        internal static string DlgEdit_Type { get => GetValue() ?? Strings.DlgEdit_Type; }
        /// <summary>
        /// Example: if LocaleFile.Load throws on a damaged file, the catch clears IsOutdated and
        /// values stays null. DlgEx_Hint then shows Strings.DlgEx_Hint for the rest of that
        /// culture.
        /// </summary>
        internal static string DlgEx_Hint { get => GetValue() ?? Strings.DlgEx_Hint; }
        internal static string DlgEx_Oops { get => GetValue() ?? Strings.DlgEx_Oops; }
        internal static string DlgEx_Support { get => GetValue() ?? Strings.DlgEx_Support; }
        /// <summary>
        /// The DlgExportWithCC_ keys follow the common pattern. One missing entry affects only its
        /// own property, never its neighbours.
        /// </summary>
        internal static string DlgExportWithCC_AddFiles { get => GetValue() ?? Strings.DlgExportWithCC_AddFiles; }
        [Obsolete]
        internal static string DlgExportWithCC_Column2 { get => GetValue() ?? Strings.DlgExportWithCC_Column2; }
        internal static string DlgExportWithCC_Desc { get => GetValue() ?? Strings.DlgExportWithCC_Desc; }
        internal static string DlgExportWithCC_Desc2 { get => GetValue() ?? Strings.DlgExportWithCC_Desc2; }
        internal static string DlgExportWithCC_Export { get => GetValue() ?? Strings.DlgExportWithCC_Export; }
        internal static string DlgExportWithCC_Instruction { get => GetValue() ?? Strings.DlgExportWithCC_Instruction; }
        internal static string DlgExportWithCC_Missing { get => GetValue() ?? Strings.DlgExportWithCC_Missing; }
        internal static string DlgExportWithCC_Missing_Message { get => GetValue() ?? Strings.DlgExportWithCC_Missing_Message; }
        internal static string DlgExportWithCC_Note { get => GetValue() ?? Strings.DlgExportWithCC_Note; }
        internal static string DlgExportWithCC_Preview { get => GetValue() ?? Strings.DlgExportWithCC_Preview; }
        internal static string DlgExportWithCC_Option1 { get => GetValue() ?? Strings.DlgExportWithCC_Option1; }
        internal static string DlgExportWithCC_Option1_Desc { get => GetValue() ?? Strings.DlgExportWithCC_Option1_Desc; }
        internal static string DlgExportWithCC_Title { get => GetValue() ?? Strings.DlgExportWithCC_Title; }
        /// <summary>
        /// DlgImg_AddCustoms is read through GetValue on each access. A culture change between
        /// opening and redrawing a view could therefore give different text on the second read.
        /// </summary>
        internal static string DlgImg_AddCustoms { get => GetValue() ?? Strings.DlgImg_AddCustoms; }
        [Obsolete]
        internal static string DlgImg_Apply { get => GetValue() ?? Strings.DlgImg_Apply; }
        internal static string DlgImg_ApplyAllSizes { get => GetValue() ?? Strings.DlgImg_ApplyAllSizes; }
        [Obsolete]
        internal static string DlgImg_Auto { get => GetValue() ?? Strings.DlgImg_Auto; }
        internal static string DlgImg_Backups { get => GetValue() ?? Strings.DlgImg_Backups; }
        [Obsolete]
        internal static string DlgImg_Default { get => GetValue() ?? Strings.DlgImg_Default; }
        internal static string DlgImg_Extract { get => GetValue() ?? Strings.DlgImg_Extract; }
        [Obsolete]
        internal static string DlgImg_ImagesFilter { get => GetValue() ?? Strings.DlgImg_ImagesFilter; }
        /// <summary>
        /// DlgImg_MsgHide, DlgImg_MsgIntro, DlgImg_MsgOption, DlgImg_MsgText and DlgImg_MsgTitle
        /// are each matched by their full name.
        /// </summary>
        internal static string DlgImg_MsgHide { get => GetValue() ?? Strings.DlgImg_MsgHide; }
        internal static string DlgImg_MsgIntro { get => GetValue() ?? Strings.DlgImg_MsgIntro; }
        internal static string DlgImg_MsgOption { get => GetValue() ?? Strings.DlgImg_MsgOption; }
        internal static string DlgImg_MsgText { get => GetValue() ?? Strings.DlgImg_MsgText; }
        internal static string DlgImg_MsgTitle { get => GetValue() ?? Strings.DlgImg_MsgTitle; }
        internal static string DlgImg_OpenImage { get => GetValue() ?? Strings.DlgImg_OpenImage; }
        internal static string DlgImg_Preserve { get => GetValue() ?? Strings.DlgImg_Preserve; }
        internal static string DlgImg_Quality { get => GetValue() ?? Strings.DlgImg_Quality; }
        internal static string DlgImg_Reminder { get => GetValue() ?? Strings.DlgImg_Reminder; }
        [Obsolete]
        internal static string DlgImg_Replace { get => GetValue() ?? Strings.DlgImg_Replace; }
        internal static string DlgImg_Title { get => GetValue() ?? Strings.DlgImg_Title; }
        /// <summary>
        /// The obsolete DlgImpExp_ keys stay resolvable. A file that still contains them gets its
        /// text returned when these getters are read.
        /// </summary>
        [Obsolete]
        internal static string DlgImpExp_Cancel { get => GetValue() ?? Strings.DlgImpExp_Cancel; }
        [Obsolete]
        internal static string DlgImpExp_Column1 { get => GetValue() ?? Strings.DlgImpExp_Column1; }
        [Obsolete]
        internal static string DlgImpExp_SelectAll { get => GetValue() ?? Strings.DlgImpExp_SelectAll; }
        /// <summary>
        /// DlgImport_Caption and DlgPaths_Caption share a suffix but not a key.
        /// </summary>
        internal static string DlgImport_Caption { get => GetValue() ?? Strings.DlgImport_Caption; }
        internal static string DlgImport_HideContents { get => GetValue() ?? Strings.DlgImport_HideContents; }
        internal static string DlgImport_Install { get => GetValue() ?? Strings.DlgImport_Install; }
        /// <summary>
        /// The earlier text kept in the attribute is not consulted by the getter, which returns
        /// only the translated or built-in value.
        /// </summary>
        [UpdatedValue("Contents installation is complete.\r\n\r\n\r\nNote: If you do not find the installed contents in your game, make sure that \"Library>Advanced>Include unowned content\" is checked.", Timestamp = 1640240)]
        internal static string DlgImport_MsgInstallDone_Text { get => GetValue() ?? Strings.DlgImport_MsgInstallDone_Text; }
        internal static string DlgImport_MsgInstallDone_Title { get => GetValue() ?? Strings.DlgImport_MsgInstallDone_Title; }
        internal static string DlgImport_ShowLog { get => GetValue() ?? Strings.DlgImport_ShowLog; }
        internal static string DlgImport_SkipMods { get => GetValue() ?? Strings.DlgImport_SkipMods; }
        /// <summary>
        /// The DlgPaths_ group has no shared entry. Each property below looks up its own full name.
        /// </summary>
        internal static string DlgPaths_AutoDetect { get => GetValue() ?? Strings.DlgPaths_AutoDetect; }
        internal static string DlgPaths_CantSave { get => GetValue() ?? Strings.DlgPaths_CantSave; }
        internal static string DlgPaths_CantSaveEx { get => GetValue() ?? Strings.DlgPaths_CantSaveEx; }
        /// <summary>
        /// DlgPaths_CantSave_Title is a separate key from DlgPaths_CantSave and from
        /// DlgPaths_CantSaveEx.
        /// </summary>
        internal static string DlgPaths_CantSave_Title { get => GetValue() ?? Strings.DlgPaths_CantSave_Title; }
        internal static string DlgPaths_Caption { get => GetValue() ?? Strings.DlgPaths_Caption; }
        internal static string DlgPaths_Desc1 { get => GetValue() ?? Strings.DlgPaths_Desc1; }
        internal static string DlgPaths_Desc1c { get => GetValue() ?? Strings.DlgPaths_Desc1c; }
        [Obsolete]
        internal static string DlgPaths_Desc1OLD { get => GetValue() ?? Strings.DlgPaths_Desc1OLD; }
        internal static string DlgPaths_DocsPath { get => GetValue() ?? Strings.DlgPaths_DocsPath; }
        internal static string DlgPaths_FileOK { get => GetValue() ?? Strings.DlgPaths_FileOK; }
        internal static string DlgPaths_Game { get => GetValue() ?? Strings.DlgPaths_Game; }
        internal static string DlgPaths_GamePath { get => GetValue() ?? Strings.DlgPaths_GamePath; }
        internal static string DlgPaths_Inst1 { get => GetValue() ?? Strings.DlgPaths_Inst1; }
        internal static string DlgPaths_Inst2 { get => GetValue() ?? Strings.DlgPaths_Inst2; }
        internal static string DlgPaths_Installed { get => GetValue() ?? Strings.DlgPaths_Installed; }
        internal static string DlgPaths_InstallPath { get => GetValue() ?? Strings.DlgPaths_InstallPath; }
        /// <summary>
        /// DlgPaths_Language resolves against the file for the current culture, like the rest.
        /// After a culture object change, the next read returns the new language's entry or the
        /// built-in text.
        /// </summary>
        internal static string DlgPaths_Language { get => GetValue() ?? Strings.DlgPaths_Language; }
        internal static string DlgPaths_LauncherPath { get => GetValue() ?? Strings.DlgPaths_LauncherPath; }
        internal static string DlgPaths_NotSaved { get => GetValue() ?? Strings.DlgPaths_NotSaved; }
        internal static string DlgPaths_NotSaved_Title { get => GetValue() ?? Strings.DlgPaths_NotSaved_Title; }
        internal static string DlgPaths_Recommended { get => GetValue() ?? Strings.DlgPaths_Recommended; }
        internal static string DlgPaths_SavePath { get => GetValue() ?? Strings.DlgPaths_SavePath; }
        internal static string DlgPaths_Title { get => GetValue() ?? Strings.DlgPaths_Title; }
        /// <summary>
        /// Example: after a 1.4 file is loaded with the app at 1.6, DlgUpdate_Caption comes from
        /// that file if it has the key, and IsOutdated stays true. A 1.3 file would give the
        /// built-in text instead.
        /// </summary>
        internal static string DlgUpdate_Caption { get => GetValue() ?? Strings.DlgUpdate_Caption; }
        internal static string DlgUpdate_Check { get => GetValue() ?? Strings.DlgUpdate_Check; }
        internal static string DlgUpdate_Date { get => GetValue() ?? Strings.DlgUpdate_Date; }
        internal static string DlgUpdate_Name { get => GetValue() ?? Strings.DlgUpdate_Name; }
        internal static string DlgUpdate_Option1 { get => GetValue() ?? Strings.DlgUpdate_Option1; }
        internal static string DlgUpdate_Row1 { get => GetValue() ?? Strings.DlgUpdate_Row1; }
        internal static string DlgUpdate_Row2 { get => GetValue() ?? Strings.DlgUpdate_Row2; }
        internal static string DlgUpdate_Row3 { get => GetValue() ?? Strings.DlgUpdate_Row3; }
        internal static string DlgUpdate_SeeChanges { get => GetValue() ?? Strings.DlgUpdate_SeeChanges; }
        internal static string DlgUpdate_Update { get => GetValue() ?? Strings.DlgUpdate_Update; }
        /// <summary>
        /// The getter returns whatever string the file or Strings supplies, unchanged and with no
        /// check of its content.
        /// </summary>
        internal static string DlgUpdate_Url { get => GetValue() ?? Strings.DlgUpdate_Url; }
        internal static string DlgUpdate_VerCur { get => GetValue() ?? Strings.DlgUpdate_VerCur; }
        internal static string DlgUpdate_VerNew { get => GetValue() ?? Strings.DlgUpdate_VerNew; }
        internal static string DlgUpdate_Version { get => GetValue() ?? Strings.DlgUpdate_Version; }
        /// <summary>
        /// DlgUpdater_ and DlgUpdate_ are different prefixes. Each key is matched in full, so
        /// entries written for one group do not fill the other.
        /// </summary>
        [Obsolete]
        internal static string DlgUpdater_BtnBrowse { get => GetValue() ?? Strings.DlgUpdater_BtnBrowse; }
        [Obsolete]
        internal static string DlgUpdater_BtnCancel { get => GetValue() ?? Strings.DlgUpdater_BtnCancel; }
        [Obsolete]
        internal static string DlgUpdater_BtnClose { get => GetValue() ?? Strings.DlgUpdater_BtnClose; }
        /// <summary>
        /// The DlgUpdater_ keys marked NotUsed still follow the same two-step lookup as every other
        /// property here.
        /// </summary>
        [NotUsed]
        internal static string DlgUpdater_BtnOpen { get => GetValue() ?? Strings.DlgUpdater_BtnOpen; }
        [NotUsed]
        internal static string DlgUpdater_BtnRun { get => GetValue() ?? Strings.DlgUpdater_BtnRun; }
        [NotUsed]
        internal static string DlgUpdater_Caption { get => GetValue() ?? Strings.DlgUpdater_Caption; }
        [NotUsed]
        internal static string DlgUpdater_Instruction { get => GetValue() ?? Strings.DlgUpdater_Instruction; }
        [NotUsed]
        internal static string DlgUpdater_MsgCannotDownload { get => GetValue() ?? Strings.DlgUpdater_MsgCannotDownload; }
        [NotUsed]
        internal static string DlgUpdater_MsgDownloadCancelled { get => GetValue() ?? Strings.DlgUpdater_MsgDownloadCancelled; }
        [NotUsed]
        internal static string DlgUpdater_MsgDownloadDone { get => GetValue() ?? Strings.DlgUpdater_MsgDownloadDone; }
        [NotUsed]
        internal static string DlgUpdater_MsgDownloading { get => GetValue() ?? Strings.DlgUpdater_MsgDownloading; }
        [NotUsed]
        internal static string DlgUpdater_MsgDownloadingAlt { get => GetValue() ?? Strings.DlgUpdater_MsgDownloadingAlt; }
        [NotUsed]
        internal static string DlgUpdater_MsgDownloadingEmpty { get => GetValue() ?? Strings.DlgUpdater_MsgDownloadingEmpty; }
        [NotUsed]
        internal static string DlgUpdater_PleaseVisit { get => GetValue() ?? Strings.DlgUpdater_PleaseVisit; }
        /// <summary>
        /// DlgUserName_Caption, DlgUserName_Text1 and DlgUserName_Text2 resolve independently
        /// against the same cached dictionary.
        /// </summary>
        internal static string DlgUserName_Caption { get => GetValue() ?? Strings.DlgUserName_Caption; }
        internal static string DlgUserName_Text1 { get => GetValue() ?? Strings.DlgUserName_Text1; }
        internal static string DlgUserName_Text2 { get => GetValue() ?? Strings.DlgUserName_Text2; }
        /// <summary>
        /// Done, Ready and Wait are separate short keys. Each falls back on its own when the file
        /// lacks it.
        /// </summary>
        internal static string Done { get => GetValue() ?? Strings.Done; }
        /// <summary>
        /// DupMsg1 and DupMsg2 are distinct keys, with no numbering logic in GetValue.
        /// </summary>
        internal static string DupMsg1 { get => GetValue() ?? Strings.DupMsg1; }
        internal static string DupMsg2 { get => GetValue() ?? Strings.DupMsg2; }
        internal static string Edit { get => GetValue() ?? Strings.Edit; }
        /// <summary>
        /// A translated ExportFilter replaces Strings.ExportFilter as one whole value. No part of
        /// the built-in text is merged into it.
        /// </summary>
        [UpdatedValue("Compressed Folder|*.zip|All Files|*.*)", Timestamp = 1574166)]
        internal static string ExportFilter { get => GetValue() ?? Strings.ExportFilter; }
        /// <summary>
        /// File_FilterGeneric and File_FilterPackage work the same way: the file's entry, if
        /// present, is returned whole.
        /// </summary>
        internal static string File_FilterGeneric { get => GetValue() ?? Strings.File_FilterGeneric; }
        internal static string File_FilterPackage { get => GetValue() ?? Strings.File_FilterPackage; }
        [Obsolete]
        internal static string FileCCView_Column2 { get => GetValue() ?? Strings.FileCCView_Column2; }
        [Obsolete]
        internal static string FileCCView_Column4 { get => GetValue() ?? Strings.FileCCView_Column4; }
        internal static string FileCCView_Message { get => GetValue() ?? Strings.FileCCView_Message; }
        internal static string FilesManagement { get => GetValue() ?? Strings.FilesManagement; }
        /// <summary>
        /// The Obsolete message names other keys, but it is never read at run time. FILENOTFOUND
        /// still resolves under its own name.
        /// </summary>
        [Obsolete("see DEPENDENCIES and DEPENDENCIE_NOTFOUND")]
        internal static string FILENOTFOUND { get => GetValue() ?? Strings.FILENOTFOUND; }
        [Obsolete]
        internal static string FileView_Column1 { get => GetValue() ?? Strings.FileView_Column1; }
        [Obsolete]
        internal static string FileView_Column2 { get => GetValue() ?? Strings.FileView_Column2; }
        [Obsolete]
        internal static string FileView_Column3 { get => GetValue() ?? Strings.FileView_Column3; }
        [Obsolete]
        internal static string FileView_Column4 { get => GetValue() ?? Strings.FileView_Column4; }
        /// <summary>
        /// FileView_Context1 to FileView_Context4 remain in use next to the obsolete
        /// FileView_Context5. Each looks up only its own numbered key.
        /// </summary>
        internal static string FileView_Context1 { get => GetValue() ?? Strings.FileView_Context1; }
        internal static string FileView_Context2 { get => GetValue() ?? Strings.FileView_Context2; }
        internal static string FileView_Context3 { get => GetValue() ?? Strings.FileView_Context3; }
        internal static string FileView_Context4 { get => GetValue() ?? Strings.FileView_Context4; }
        [Obsolete]
        internal static string FileView_Context5 { get => GetValue() ?? Strings.FileView_Context5; }
        /// <summary>
        /// FileView_FileTypeTitle and FileView_ImageResTitle are looked up independently, each with
        /// its own Strings fallback.
        /// </summary>
        internal static string FileView_FileTypeTitle { get => GetValue() ?? Strings.FileView_FileTypeTitle; }
        internal static string FileView_ImageResTitle { get => GetValue() ?? Strings.FileView_ImageResTitle; }
        [Obsolete]
        internal static string FileView_Message { get => GetValue() ?? Strings.FileView_Message; }
        internal static string FileView_Message2 { get => GetValue() ?? Strings.FileView_Message2; }
        internal static string FileView_Preview { get => GetValue() ?? Strings.FileView_Preview; }
        /// <summary>
        /// Filters, FilterAll and the Filter_ keys share letters but never share entries in the
        /// dictionary.
        /// </summary>
        internal static string Filters { get => GetValue() ?? Strings.Filters; }
        internal static string Filter_Categories { get => GetValue() ?? Strings.Filter_Categories; }
        /// <summary>
        /// The Filter_Occult keys form a set only by name. A file that omits one of them shows
        /// built-in text for that property alone.
        /// </summary>
        internal static string Filter_OccultAlien { get => GetValue() ?? Strings.Filter_OccultAlien; }
        internal static string Filter_OccultHuman { get => GetValue() ?? Strings.Filter_OccultHuman; }
        internal static string Filter_OccultMermaid { get => GetValue() ?? Strings.Filter_OccultMermaid; }
        internal static string Filter_Occults { get => GetValue() ?? Strings.Filter_Occults; }
        internal static string Filter_OccultSpellcaster { get => GetValue() ?? Strings.Filter_OccultSpellcaster; }
        internal static string Filter_OccultVampire { get => GetValue() ?? Strings.Filter_OccultVampire; }
        /// <summary>
        /// Example: with the app at 1.6 and a 1.7 file, a current translation is in use.
        /// Filter_OutfitAthletic returns the file's entry if present and
        /// Strings.Filter_OutfitAthletic otherwise, with IsOutdated false.
        /// </summary>
        internal static string Filter_OutfitAthletic { get => GetValue() ?? Strings.Filter_OutfitAthletic; }
        internal static string Filter_OutfitBathing { get => GetValue() ?? Strings.Filter_OutfitBathing; }
        internal static string Filter_OutfitCareer { get => GetValue() ?? Strings.Filter_OutfitCareer; }
        internal static string Filter_OutfitColdWeather { get => GetValue() ?? Strings.Filter_OutfitColdWeather; }
        internal static string Filter_OutfitEveryday { get => GetValue() ?? Strings.Filter_OutfitEveryday; }
        internal static string Filter_OutfitFormal { get => GetValue() ?? Strings.Filter_OutfitFormal; }
        internal static string Filter_OutfitHotWeather { get => GetValue() ?? Strings.Filter_OutfitHotWeather; }
        internal static string Filter_OutfitParty { get => GetValue() ?? Strings.Filter_OutfitParty; }
        internal static string Filter_Outfits { get => GetValue() ?? Strings.Filter_Outfits; }
        /// <summary>
        /// Filter_OutfitsIndex and Filter_Outfits differ by a suffix and are matched as two keys.
        /// </summary>
        internal static string Filter_OutfitsIndex { get => GetValue() ?? Strings.Filter_OutfitsIndex; }
        internal static string Filter_OutfitSituation { get => GetValue() ?? Strings.Filter_OutfitSituation; }
        internal static string Filter_OutfitSleep { get => GetValue() ?? Strings.Filter_OutfitSleep; }
        internal static string Filter_OutfitSpecial { get => GetValue() ?? Strings.Filter_OutfitSpecial; }
        internal static string Filter_OutfitSwimsuit { get => GetValue() ?? Strings.Filter_OutfitSwimsuit; }
        internal static string Filter_Sims { get => GetValue() ?? Strings.Filter_Sims; }
        internal static string Filter_Types { get => GetValue() ?? Strings.Filter_Types; }
        /// <summary>
        /// FilterAll, FilterApp and FilterText resolve on their own, separate from the Filter_
        /// group above.
        /// </summary>
        internal static string FilterAll { get => GetValue() ?? Strings.FilterAll; }
        internal static string FilterApp { get => GetValue() ?? Strings.FilterApp; }
        internal static string FilterText { get => GetValue() ?? Strings.FilterText; }
        /// <summary>
        /// The attribute's text is not returned by the getter. Only a file entry for FilterZip or
        /// Strings.FilterZip can appear.
        /// </summary>
        [UpdatedValue("Compressed folder|*.zip", Timestamp = 1574166)]
        internal static string FilterZip { get => GetValue() ?? Strings.FilterZip; }
        /// <summary>
        /// Find_Cancelled, Find_Cancelling, Find_NoResult and Find_Result are distinct lookups that
        /// share no fallback.
        /// </summary>
        internal static string Find_Cancelled { get => GetValue() ?? Strings.Find_Cancelled; }
        internal static string Find_Cancelling { get => GetValue() ?? Strings.Find_Cancelling; }
        internal static string Find_NoResult { get => GetValue() ?? Strings.Find_NoResult; }
        internal static string Find_Result { get => GetValue() ?? Strings.Find_Result; }
        internal static string FindConflicts { get => GetValue() ?? Strings.FindConflicts; }
        internal static string FindOnGoogle { get => GetValue() ?? Strings.FindOnGoogle; }
        /// <summary>
        /// Folder_Game and Folder_Mods resolve independently of FP_FolderGame and FP_FolderMods
        /// further down.
        /// </summary>
        internal static string Folder_Game { get => GetValue() ?? Strings.Folder_Game; }
        internal static string Folder_Mods { get => GetValue() ?? Strings.Folder_Mods; }
        [Obsolete]
        internal static string Folder_Customs { get => GetValue() ?? Strings.Folder_Customs; }
        internal static string Folder_Customs2 { get => GetValue() ?? Strings.Folder_Customs2; }
        /// <summary>
        /// The FP_ keys keep their upper-case parts such as BINARY, STBL and TGI exactly as written
        /// when passed to the dictionary.
        /// </summary>
        internal static string FP_BINARY { get => GetValue() ?? Strings.FP_BINARY; }
        internal static string FP_ClearAll { get => GetValue() ?? Strings.FP_ClearAll; }
        internal static string FP_CopyKey1 { get => GetValue() ?? Strings.FP_CopyKey1; }
        internal static string FP_CopyKey2 { get => GetValue() ?? Strings.FP_CopyKey2; }
        internal static string FP_FolderGame { get => GetValue() ?? Strings.FP_FolderGame; }
        internal static string FP_FolderMods { get => GetValue() ?? Strings.FP_FolderMods; }
        internal static string FP_FolderMore { get => GetValue() ?? Strings.FP_FolderMore; }
        internal static string FP_FolderSave { get => GetValue() ?? Strings.FP_FolderSave; }
        internal static string FP_Found { get => GetValue() ?? Strings.FP_Found; }
        /// <summary>
        /// FP_Group and FP_Instance are separate keys from Group_byFile and Group_byID.
        /// </summary>
        internal static string FP_Group { get => GetValue() ?? Strings.FP_Group; }
        internal static string FP_Instance { get => GetValue() ?? Strings.FP_Instance; }
        internal static string FP_LastSearch { get => GetValue() ?? Strings.FP_LastSearch; }
        internal static string FP_PasteKey { get => GetValue() ?? Strings.FP_PasteKey; }
        internal static string FP_Plugin { get => GetValue() ?? Strings.FP_Plugin; }
        internal static string FP_ResetMask { get => GetValue() ?? Strings.FP_ResetMask; }
        internal static string FP_Root { get => GetValue() ?? Strings.FP_Root; }
        internal static string FP_Search { get => GetValue() ?? Strings.FP_Search; }
        internal static string FP_SearchLocations { get => GetValue() ?? Strings.FP_SearchLocations; }
        internal static string FP_SearchMode { get => GetValue() ?? Strings.FP_SearchMode; }
        internal static string FP_STBL { get => GetValue() ?? Strings.FP_STBL; }
        internal static string FP_String { get => GetValue() ?? Strings.FP_String; }
        internal static string FP_TGI { get => GetValue() ?? Strings.FP_TGI; }
        internal static string FP_Title { get => GetValue() ?? Strings.FP_Title; }
        internal static string FP_Type { get => GetValue() ?? Strings.FP_Type; }
        internal static string FP_UseMask { get => GetValue() ?? Strings.FP_UseMask; }
        internal static string FP_WordWrap { get => GetValue() ?? Strings.FP_WordWrap; }
        /// <summary>
        /// Gallery_Copy, Gallery_Open and Gallery_Sims each need their own translation entry.
        /// </summary>
        internal static string Gallery_Copy { get => GetValue() ?? Strings.Gallery_Copy; }
        internal static string Gallery_Open { get => GetValue() ?? Strings.Gallery_Open; }
        internal static string Gallery_Sims { get => GetValue() ?? Strings.Gallery_Sims; }
        /// <summary>
        /// The GameEdition_ keys come in name and _Hint pairs. Translating a name does not
        /// translate its hint.
        /// </summary>
        internal static string GameEdition_Base { get => GetValue() ?? Strings.GameEdition_Base; }
        internal static string GameEdition_Base_Hint { get => GetValue() ?? Strings.GameEdition_Base_Hint; }
        internal static string GameEdition_Demo { get => GetValue() ?? Strings.GameEdition_Demo; }
        internal static string GameEdition_Demo_Hint { get => GetValue() ?? Strings.GameEdition_Demo_Hint; }
        internal static string GameEdition_Legacy { get => GetValue() ?? Strings.GameEdition_Legacy; }
        internal static string GameEdition_Legacy_Hint { get => GetValue() ?? Strings.GameEdition_Legacy_Hint; }
        internal static string General { get => GetValue() ?? Strings.General; }
        internal static string GenView_Date { get => GetValue() ?? Strings.GenView_Date; }
        /// <summary>
        /// Separator keys such as GenView_DateSeparator pass through the same null check. A
        /// translated entry, even one made only of spaces, is returned as written, because only
        /// null falls back.
        /// </summary>
        internal static string GenView_DateSeparator { get => GetValue() ?? Strings.GenView_DateSeparator; }
        internal static string GenView_Desc { get => GetValue() ?? Strings.GenView_Desc; }
        [Obsolete]
        internal static string GenView_Edit { get => GetValue() ?? Strings.GenView_Edit; }
        internal static string GenView_EditedBy { get => GetValue() ?? Strings.GenView_EditedBy; }
        internal static string GenView_EditedBySeparator { get => GetValue() ?? Strings.GenView_EditedBySeparator; }
        internal static string GenView_From { get => GetValue() ?? Strings.GenView_From; }
        internal static string GenView_FromSeparator { get => GetValue() ?? Strings.GenView_FromSeparator; }
        /// <summary>
        /// As elsewhere, the attribute's string is not consulted. GenView_Info shows the file's
        /// entry or Strings.GenView_Info.
        /// </summary>
        [UpdatedValue("Informations", Timestamp = 1574166)]
        internal static string GenView_Info { get => GetValue() ?? Strings.GenView_Info; }
        internal static string GenView_TipBathrooms { get => GetValue() ?? Strings.GenView_TipBathrooms; }
        internal static string GenView_TipBedrooms { get => GetValue() ?? Strings.GenView_TipBedrooms; }
        internal static string GenView_TipFloors { get => GetValue() ?? Strings.GenView_TipFloors; }
        [Obsolete]
        internal static string GenView_Type { get => GetValue() ?? Strings.GenView_Type; }
        internal static string GenView_TypeNone { get => GetValue() ?? Strings.GenView_TypeNone; }
        internal static string GenView_ValueSeparator { get => GetValue() ?? Strings.GenView_ValueSeparator; }
        /// <summary>
        /// Group_byFile and Group_byID keep their lower-case "by" as part of the key.
        /// </summary>
        internal static string Group_byFile { get => GetValue() ?? Strings.Group_byFile; }
        internal static string Group_byID { get => GetValue() ?? Strings.Group_byID; }
        /// <summary>
        /// HelloUser is looked up the same way as Main_MenuHello but under a different key.
        /// </summary>
        [NotUsed]
        internal static string HelloUser { get => GetValue() ?? Strings.HelloUser; }
        [Obsolete]
        internal static string Hint_MergedContents { get => GetValue() ?? Strings.Hint_MergedContents; }
        /// <summary>
        /// Hint_Message1 and Hint_Title are independent of the obsolete Hint_MergedContents.
        /// </summary>
        internal static string Hint_Message1 { get => GetValue() ?? Strings.Hint_Message1; }
        internal static string Hint_Title { get => GetValue() ?? Strings.Hint_Title; }
        /// <summary>
        /// Home, Homepage, HomepageOpen and Homepages are four keys. Each one falls back to its own
        /// Strings member.
        /// </summary>
        internal static string Home { get => GetValue() ?? Strings.Home; }
        internal static string Homepage { get => GetValue() ?? Strings.Homepage; }
        internal static string HomepageOpen { get => GetValue() ?? Strings.HomepageOpen; }
        internal static string Homepages { get => GetValue() ?? Strings.Homepages; }
        /// <summary>
        /// Images, ImagesFilter and ImageExtractFilter look alike but are distinct entries.
        /// </summary>
        internal static string Images { get => GetValue() ?? Strings.Images; }
        internal static string ImageExtractFilter { get => GetValue() ?? Strings.ImageExtractFilter; }
        internal static string ImageViewer { get => GetValue() ?? Strings.ImageViewer; }
        internal static string ImageViewer_Strings { get => GetValue() ?? Strings.ImageViewer_Strings; }
        internal static string ImagesFilter { get => GetValue() ?? Strings.ImagesFilter; }
        /// <summary>
        /// The Img filter keys each return one whole string from the file or from Strings. GetValue
        /// does no formatting.
        /// </summary>
        internal static string ImgANYFilterFormat { get => GetValue() ?? Strings.ImgANYFilterFormat; }
        internal static string ImgBMPFilter { get => GetValue() ?? Strings.ImgBMPFilter; }
        internal static string ImgJPGFilter { get => GetValue() ?? Strings.ImgJPGFilter; }
        internal static string ImgPNGFilter { get => GetValue() ?? Strings.ImgPNGFilter; }
        internal static string ImportFilter { get => GetValue() ?? Strings.ImportFilter; }
        /// <summary>
        /// The InfoPan_ keys are resolved on each read. None of them is cached apart from the
        /// shared dictionary.
        /// </summary>
        internal static string InfoPan_Account { get => GetValue() ?? Strings.InfoPan_Account; }
        internal static string InfoPan_Dimension { get => GetValue() ?? Strings.InfoPan_Dimension; }
        internal static string InfoPan_Dimensions { get => GetValue() ?? Strings.InfoPan_Dimensions; }
        internal static string InfoPan_FamilySize { get => GetValue() ?? Strings.InfoPan_FamilySize; }
        internal static string InfoPan_Payload { get => GetValue() ?? Strings.InfoPan_Payload; }
        internal static string InfoPan_SubValue { get => GetValue() ?? Strings.InfoPan_SubValue; }
        internal static string InfoPan_TypeFormat { get => GetValue() ?? Strings.InfoPan_TypeFormat; }
        internal static string InfoPan_Value { get => GetValue() ?? Strings.InfoPan_Value; }
        /// <summary>
        /// InstLog_ entries resolve under the culture current on the thread that reads them.
        /// GetValue compares CultureInfo.CurrentUICulture, which is a per-thread value.
        /// </summary>
        internal static string InstLog_Count { get => GetValue() ?? Strings.InstLog_Count; }
        internal static string InstLog_DestFolder { get => GetValue() ?? Strings.InstLog_DestFolder; }
        internal static string InstLog_Error_CopyFileFailed { get => GetValue() ?? Strings.InstLog_Error_CopyFileFailed; }
        internal static string InstLog_Error_FileAttr { get => GetValue() ?? Strings.InstLog_Error_FileAttr; }
        internal static string InstLog_Error_FileNotFound { get => GetValue() ?? Strings.InstLog_Error_FileNotFound; }
        internal static string InstLog_FileAttrDone { get => GetValue() ?? Strings.InstLog_FileAttrDone; }
        internal static string InstLog_FileExists { get => GetValue() ?? Strings.InstLog_FileExists; }
        internal static string InstLog_From { get => GetValue() ?? Strings.InstLog_From; }
        /// <summary>
        /// InstLog_Install and InstLog_Install2 are separate keys. A file holding only the obsolete
        /// one leaves InstLog_Install2 on built-in text.
        /// </summary>
        [Obsolete]
        internal static string InstLog_Install { get => GetValue() ?? Strings.InstLog_Install; }
        internal static string InstLog_Install2 { get => GetValue() ?? Strings.InstLog_Install2; }
        internal static string InstLog_Start { get => GetValue() ?? Strings.InstLog_Start; }
        internal static string InstLog_To { get => GetValue() ?? Strings.InstLog_To; }
        /// <summary>
        /// Italic, Italic_desc and Italic_desc2 mirror the Bold keys above. Each one is looked up
        /// on its own.
        /// </summary>
        internal static string Italic { get => GetValue() ?? Strings.Italic; }
        /// <summary>
        /// This attribute's arguments match those on Italic_desc2. The getters still read different
        /// keys and different Strings members.
        /// </summary>
        [UpdatedValue(" contain changes.", Timestamp = 2098183)]
        internal static string Italic_desc { get => GetValue() ?? Strings.Italic_desc ; }
        [UpdatedValue(" contain changes.", Timestamp = 2098183)]
        internal static string Italic_desc2 { get => GetValue() ?? Strings.Italic_desc2; }
        /// <summary>
        /// ItemFound and ItemsFound are separate singular and plural keys. The caller picks one,
        /// and GetValue does not choose between them.
        /// </summary>
        internal static string ItemFound { get => GetValue() ?? Strings.ItemFound; }
        internal static string ItemsFromPacks { get => GetValue() ?? Strings.ItemsFromPacks; }
        internal static string ItemHasNoModifier { get => GetValue() ?? Strings.ItemHasNoModifier; }
        internal static string ItemsFound { get => GetValue() ?? Strings.ItemsFound; }
        /// <summary>
        /// Example: after CultureInfo.CurrentUICulture is set to a new object, the first read, here
        /// or anywhere else, resets the cache and reads the file. Later reads of Library use that
        /// result.
        /// </summary>
        internal static string Library { get => GetValue() ?? Strings.Library; }
        internal static string LookBook { get => GetValue() ?? Strings.LookBook; }
        /// <summary>
        /// Main_CC and Main_Debug resolve like the rest, under their exact names.
        /// </summary>
        internal static string Main_CC { get => GetValue() ?? Strings.Main_CC; }
        internal static string Main_Debug { get => GetValue() ?? Strings.Main_Debug; }
        [Obsolete]
        internal static string Main_Export { get => GetValue() ?? Strings.Main_Export; }
        [Obsolete]
        internal static string Main_ExportWithCC { get => GetValue() ?? Strings.Main_ExportWithCC; }
        internal static string Main_Files { get => GetValue() ?? Strings.Main_Files; }
        /// <summary>
        /// Main_FooterMsg still resolves despite both attributes, because lookup ignores attributes
        /// entirely.
        /// </summary>
        [Obsolete,NotUsed]
        internal static string Main_FooterMsg { get => GetValue() ?? Strings.Main_FooterMsg; }
        internal static string Main_General { get => GetValue() ?? Strings.Main_General; }
        internal static string Main_MenuAbout { get => GetValue() ?? Strings.Main_MenuAbout; }
        internal static string Main_MenuAppearance { get => GetValue() ?? Strings.Main_MenuAppearance; }
        /// <summary>
        /// The Obsolete message points elsewhere, but the getter is unaffected and returns text for
        /// Main_MenuAppearanceDefault.
        /// </summary>
        [Obsolete("see Main_MenuAppearanceList")]
        internal static string Main_MenuAppearanceDefault { get => GetValue() ?? Strings.Main_MenuAppearanceDefault; }
        [Obsolete("see Main_MenuAppearanceTiles")]
        internal static string Main_MenuAppearanceLibrary { get => GetValue() ?? Strings.Main_MenuAppearanceLibrary; }
        internal static string Main_MenuAppearanceList { get => GetValue() ?? Strings.Main_MenuAppearanceList; }
        internal static string Main_MenuAppearanceTiles { get => GetValue() ?? Strings.Main_MenuAppearanceTiles; }
        /// <summary>
        /// Main_MenuCheckUpdate is unrelated to the DlgUpdate_ and DlgUpdater_ keys as far as
        /// lookup goes.
        /// </summary>
        internal static string Main_MenuCheckUpdate { get => GetValue() ?? Strings.Main_MenuCheckUpdate; }
        [Obsolete]
        internal static string Main_MenuConfig { get => GetValue() ?? Strings.Main_MenuConfig; }
        [Obsolete]
        internal static string Main_MenuConfigPaths { get => GetValue() ?? Strings.Main_MenuConfigPaths; }
        /// <summary>
        /// Main_MenuDemoMode and Main_MenuImpDemo are separate keys.
        /// </summary>
        internal static string Main_MenuDemoMode { get => GetValue() ?? Strings.Main_MenuDemoMode; }
        internal static string Main_MenuEdit { get => GetValue() ?? Strings.Main_MenuEdit; }
        internal static string Main_MenuExit { get => GetValue() ?? Strings.Main_MenuExit; }
        [Obsolete]
        internal static string Main_MenuExport { get => GetValue() ?? Strings.Main_MenuExport; }
        internal static string Main_MenuFile { get => GetValue() ?? Strings.Main_MenuFile; }
        [Obsolete]
        internal static string Main_MenuGameCheck { get => GetValue() ?? Strings.Main_MenuGameCheck; }
        /// <summary>
        /// Main_MenuHello is looked up independently of HelloUser.
        /// </summary>
        internal static string Main_MenuHello { get => GetValue() ?? Strings.Main_MenuHello; }
        internal static string Main_MenuHelp { get => GetValue() ?? Strings.Main_MenuHelp; }
        [Obsolete]
        internal static string Main_MenuHide { get => GetValue() ?? Strings.Main_MenuHide; }
        internal static string Main_MenuHide2 { get => GetValue() ?? Strings.Main_MenuHide2; }
        internal static string Main_MenuHideAll { get => GetValue() ?? Strings.Main_MenuHideAll; }
        internal static string Main_MenuHideCleared { get => GetValue() ?? Strings.Main_MenuHideCleared; }
        /// <summary>
        /// Main_MenuIndexManager, Main_MenuMergeIndex and Main_MenuRebuildIndex are separate
        /// lookups with separate fallbacks.
        /// </summary>
        internal static string Main_MenuIndexManager { get => GetValue() ?? Strings.Main_MenuIndexManager; }
        internal static string Main_MenuHideHidden { get => GetValue() ?? Strings.Main_MenuHideHidden; }
        internal static string Main_MenuHideReported { get => GetValue() ?? Strings.Main_MenuHideReported; }
        internal static string Main_MenuImpDemo { get => GetValue() ?? Strings.Main_MenuImpDemo; }
        internal static string Main_MenuImpImage { get => GetValue() ?? Strings.Main_MenuImpImage; }
        internal static string Main_MenuImport { get => GetValue() ?? Strings.Main_MenuImport; }
        internal static string Main_MenuInstallLog { get => GetValue() ?? Strings.Main_MenuInstallLog; }
        /// <summary>
        /// The Main_MenuLang keys are read through the same culture-bound cache as everything else.
        /// Their text follows whichever translation is active.
        /// </summary>
        internal static string Main_MenuLang { get => GetValue() ?? Strings.Main_MenuLang; }
        internal static string Main_MenuLangAdd { get => GetValue() ?? Strings.Main_MenuLangAdd; }
        internal static string Main_MenuLangDefault { get => GetValue() ?? Strings.Main_MenuLangDefault; }
        internal static string Main_MenuLangManage { get => GetValue() ?? Strings.Main_MenuLangManage; }
        internal static string Main_MenuLangMore { get => GetValue() ?? Strings.Main_MenuLangMore; }
        internal static string Main_MenuLangNew { get => GetValue() ?? Strings.Main_MenuLangNew; }
        /// <summary>
        /// Reading this property does not reload the translation file by itself. GetValue rereads
        /// the file only after a culture object change, or after a Culture assignment clears the
        /// cache.
        /// </summary>
        internal static string Main_MenuLangReload { get => GetValue() ?? Strings.Main_MenuLangReload; }
        internal static string Main_MenuLangTool { get => GetValue() ?? Strings.Main_MenuLangTool; }
        internal static string Main_MenuMyGames { get => GetValue() ?? Strings.Main_MenuMyGames; }
        internal static string Main_MenuNonOwnedContent { get => GetValue() ?? Strings.Main_MenuNonOwnedContent; }
        internal static string Main_MenuOldParser { get => GetValue() ?? Strings.Main_MenuOldParser; }
        internal static string Main_MenuOptions { get => GetValue() ?? Strings.Main_MenuOptions; }
        /// <summary>
        /// Main_MenuMergeIndex resolves under its own name, whatever order the properties appear
        /// in.
        /// </summary>
        internal static string Main_MenuMergeIndex { get => GetValue() ?? Strings.Main_MenuMergeIndex; }
        internal static string Main_MenuPackageIt { get => GetValue() ?? Strings.Main_MenuPackageIt; }
        internal static string Main_MenuRebuildIndex { get => GetValue() ?? Strings.Main_MenuRebuildIndex; }
        internal static string Main_MenuRefresh { get => GetValue() ?? Strings.Main_MenuRefresh; }
        internal static string Main_MenuReload { get => GetValue() ?? Strings.Main_MenuReload; }
        internal static string Main_MenuTools { get => GetValue() ?? Strings.Main_MenuTools; }
        internal static string Main_MenuView { get => GetValue() ?? Strings.Main_MenuView; }
        /// <summary>
        /// Main_NewContent and Main_Share fall back to their own Strings members when the file
        /// lacks them.
        /// </summary>
        internal static string Main_NewContent { get => GetValue() ?? Strings.Main_NewContent; }
        internal static string Main_Share { get => GetValue() ?? Strings.Main_Share; }
        /// <summary>
        /// The Obsolete message here names Home, but Main_StartPage and Home remain two independent
        /// lookups.
        /// </summary>
        [Obsolete("see Home")]
        internal static string Main_StartPage { get => GetValue() ?? Strings.Main_StartPage; }
        /// <summary>
        /// The Mark keys are resolved one at a time. A partial translation can mix translated and
        /// built-in marks.
        /// </summary>
        internal static string MarkCopy { get => GetValue() ?? Strings.MarkCopy; }
        internal static string MarkError { get => GetValue() ?? Strings.MarkError; }
        internal static string MarkModified { get => GetValue() ?? Strings.MarkModified; }
        internal static string MarkOverride { get => GetValue() ?? Strings.MarkOverride; }
        internal static string MarkPathTooLong { get => GetValue() ?? Strings.MarkPathTooLong; }
        internal static string MarkTranslation { get => GetValue() ?? Strings.MarkTranslation; }
        /// <summary>
        /// Menu_BG0 to Menu_BG3 are four numbered keys with no shared lookup.
        /// </summary>
        internal static string Menu_BG0 { get => GetValue() ?? Strings.Menu_BG0; }
        internal static string Menu_BG1 { get => GetValue() ?? Strings.Menu_BG1; }
        internal static string Menu_BG2 { get => GetValue() ?? Strings.Menu_BG2; }
        internal static string Menu_BG3 { get => GetValue() ?? Strings.Menu_BG3; }
        internal static string Menu_BGStretch { get => GetValue() ?? Strings.Menu_BGStretch; }
        internal static string Menu_BGSave { get => GetValue() ?? Strings.Menu_BGSave; }
        internal static string Menu_BGTitle { get => GetValue() ?? Strings.Menu_BGTitle; }
        internal static string Menu_BGZoom { get => GetValue() ?? Strings.Menu_BGZoom; }
        /// <summary>
        /// The Menu_CC keys are unrelated to CC_ and CCFolders in the dictionary.
        /// </summary>
        internal static string Menu_CCAdd { get => GetValue() ?? Strings.Menu_CCAdd; }
        internal static string Menu_CCCustomThumbs { get => GetValue() ?? Strings.Menu_CCCustomThumbs; }
        internal static string Menu_CCManage { get => GetValue() ?? Strings.Menu_CCManage; }
        internal static string Menu_CCOn { get => GetValue() ?? Strings.Menu_CCOn; }
        internal static string Menu_CCOn_Desc { get => GetValue() ?? Strings.Menu_CCOn_Desc; }
        internal static string Menu_CCReset { get => GetValue() ?? Strings.Menu_CCReset; }
        internal static string Menu_CopyID { get => GetValue() ?? Strings.Menu_CopyID; }
        internal static string Menu_CopyKey { get => GetValue() ?? Strings.Menu_CopyKey; }
        internal static string Menu_CopyName { get => GetValue() ?? Strings.Menu_CopyName; }
        internal static string Menu_LBImages { get => GetValue() ?? Strings.Menu_LBImages; }
        /// <summary>
        /// The attribute string is not used at run time. Menu_LBImages_Desc shows a file entry or
        /// Strings.Menu_LBImages_Desc.
        /// </summary>
        [UpdatedValue("Append images to registered Mods infos", Timestamp = 25186326)]
        internal static string Menu_LBImages_Desc { get => GetValue() ?? Strings.Menu_LBImages_Desc; }
        internal static string Menu_LBOn { get => GetValue() ?? Strings.Menu_LBOn; }
        /// <summary>
        /// Same pattern: the attribute is ignored, and the value comes from the file or from
        /// Strings.Menu_LBOn_Desc.
        /// </summary>
        [UpdatedValue("Append a file with registered Mods info", Timestamp = 1574166)]
        internal static string Menu_LBOn_Desc { get => GetValue() ?? Strings.Menu_LBOn_Desc; }
        internal static string Menu_LBOptimized { get => GetValue() ?? Strings.Menu_LBOptimized; }
        internal static string Menu_LBOptimized_Desc { get => GetValue() ?? Strings.Menu_LBOptimized_Desc; }
        /// <summary>
        /// Menu_SearchCreatorLocal and Menu_SearchCreatorOnline are looked up independently of each
        /// other.
        /// </summary>
        internal static string Menu_SearchCreatorLocal { get => GetValue() ?? Strings.Menu_SearchCreatorLocal; }
        internal static string Menu_SearchCreatorOnline { get => GetValue() ?? Strings.Menu_SearchCreatorOnline; }
        /// <summary>
        /// Modified, ModifiedBy and DlgEdit_ModifiedBy are three separate keys.
        /// </summary>
        internal static string Modified { get => GetValue() ?? Strings.Modified; }
        internal static string ModifiedBy { get => GetValue() ?? Strings.ModifiedBy; }
        internal static string MoreThanOneLocation { get => GetValue() ?? Strings.MoreThanOneLocation; }
        /// <summary>
        /// Msg_LangAdd_Caption and Msg_LangAdd_Text are not grouped in any way. A translation may
        /// supply one without the other.
        /// </summary>
        internal static string Msg_LangAdd_Caption { get => GetValue() ?? Strings.Msg_LangAdd_Caption; }
        internal static string Msg_ExportFilesExist { get => GetValue() ?? Strings.Msg_ExportFilesExist; }
        internal static string Msg_ExportFilesExist_Caption { get => GetValue() ?? Strings.Msg_ExportFilesExist_Caption; }
        internal static string Msg_LangAdd_Text { get => GetValue() ?? Strings.Msg_LangAdd_Text; }
        internal static string Msg_SetLng_Caption { get => GetValue() ?? Strings.Msg_SetLng_Caption; }
        internal static string Msg_SetLng_Text { get => GetValue() ?? Strings.Msg_SetLng_Text; }
        /// <summary>
        /// The Msg_WarningOSCheck keys, obsolete or not, each resolve under their own full name.
        /// </summary>
        [Obsolete]
        internal static string Msg_WarningOSCheck { get => GetValue() ?? Strings.Msg_WarningOSCheck; }
        internal static string Msg_WarningOSCheck2 { get => GetValue() ?? Strings.Msg_WarningOSCheck2; }
        internal static string Msg_WarningOSCheck2Legacy { get => GetValue() ?? Strings.Msg_WarningOSCheck2Legacy; }
        internal static string Msg_WarningOSCheck2Modern { get => GetValue() ?? Strings.Msg_WarningOSCheck2Modern; }
        internal static string Msg_WarningOSCheckTitle { get => GetValue() ?? Strings.Msg_WarningOSCheckTitle; }
        [Obsolete]
        internal static string Msg_WarningOSCheckXP { get => GetValue() ?? Strings.Msg_WarningOSCheckXP; }
        /// <summary>
        /// Keys keep their case exactly as the property is named, so translation files must use
        /// "n_file", "or", "you" and "row_header" in lower case as written.
        /// </summary>
        internal static string n_file { get => GetValue() ?? Strings.n_file; }
        /// <summary>
        /// n_file and n_files are distinct keys. GetValue does not choose between them by count.
        /// </summary>
        internal static string n_files { get => GetValue() ?? Strings.n_files; }
        /// <summary>
        /// Name and DlgUpdate_Name are separate entries, as are Name and the obsolete DlgEdit_Name.
        /// </summary>
        internal static string Name { get => GetValue() ?? Strings.Name; }
        internal static string NotSupported { get => GetValue() ?? Strings.NotSupported; }
        internal static string Object { get => GetValue() ?? Strings.Object; }
        /// <summary>
        /// Oops and the Oops_ keys each fall back to their own Strings member when the file lacks
        /// them.
        /// </summary>
        internal static string Oops { get => GetValue() ?? Strings.Oops; }
        internal static string Oops_ItemNotFound { get => GetValue() ?? Strings.Oops_ItemNotFound; }
        internal static string Oops_NoItemSelected { get => GetValue() ?? Strings.Oops_NoItemSelected; }
        internal static string Oops_ObjectNotFound { get => GetValue() ?? Strings.Oops_ObjectNotFound; }
        internal static string Oops_PackagingFailed { get => GetValue() ?? Strings.Oops_PackagingFailed; }
        internal static string Oops_PackagingNotSupported { get => GetValue() ?? Strings.Oops_PackagingNotSupported; }
        /// <summary>
        /// OpenCCStore and OpenXFolder are resolved under their exact names, with no pattern
        /// matching.
        /// </summary>
        internal static string OpenCCStore { get => GetValue() ?? Strings.OpenCCStore; }
        [Obsolete]
        internal static string OpenModsFolder { get => GetValue() ?? Strings.OpenModsFolder; }
        internal static string OpenXFolder { get => GetValue() ?? Strings.OpenXFolder; }
        /// <summary>
        /// A very short key such as "or" is still an ordinary dictionary lookup by the property's
        /// name.
        /// </summary>
        internal static string or { get => GetValue() ?? Strings.or; }
        /// <summary>
        /// PackageViewer and PackageViewer_Desc are separate keys.
        /// </summary>
        internal static string PackageViewer { get => GetValue() ?? Strings.PackageViewer; }
        internal static string PackageViewer_Desc { get => GetValue() ?? Strings.PackageViewer_Desc; }
        [Obsolete]
        internal static string PatchingDone_Success { get => GetValue() ?? Strings.PatchingDone_Success; }
        /// <summary>
        /// Placeholder_AddFilters is unrelated to Settings_Placeholder and resolves on its own.
        /// </summary>
        internal static string Placeholder_AddFilters { get => GetValue() ?? Strings.Placeholder_AddFilters; }
        internal static string PrevInstFound { get => GetValue() ?? Strings.PrevInstFound; }
        internal static string PrevInstFound2 { get => GetValue() ?? Strings.PrevInstFound2; }
        /// <summary>
        /// The Progress_ keys are read on each access, so progress text can change language
        /// mid-operation if the thread's UI culture object changes.
        /// </summary>
        internal static string Progress_Cancel { get => GetValue() ?? Strings.Progress_Cancel; }
        internal static string Progress_Cancelled { get => GetValue() ?? Strings.Progress_Cancelled; }
        internal static string Progress_Cancelling { get => GetValue() ?? Strings.Progress_Cancelling; }
        internal static string Progress_Complete { get => GetValue() ?? Strings.Progress_Complete; }
        internal static string Progress_CompleteError { get => GetValue() ?? Strings.Progress_CompleteError; }
        internal static string Progress_CompletePaused { get => GetValue() ?? Strings.Progress_CompletePaused; }
        /// <summary>
        /// Progress_ItemName and the other Progress_ keys return one whole string each. No
        /// formatting happens in GetValue.
        /// </summary>
        internal static string Progress_ItemName { get => GetValue() ?? Strings.Progress_ItemName; }
        internal static string Progress_ItemsRemaining { get => GetValue() ?? Strings.Progress_ItemsRemaining; }
        internal static string Progress_Pause { get => GetValue() ?? Strings.Progress_Pause; }
        internal static string Progress_PleaseWait { get => GetValue() ?? Strings.Progress_PleaseWait; }
        internal static string Progress_PrepareItem { get => GetValue() ?? Strings.Progress_PrepareItem; }
        internal static string Progress_PrepareItems { get => GetValue() ?? Strings.Progress_PrepareItems; }
        internal static string Progress_ProcessItem { get => GetValue() ?? Strings.Progress_ProcessItem; }
        internal static string Progress_ProcessItems { get => GetValue() ?? Strings.Progress_ProcessItems; }
        internal static string Progress_TimeElapsed { get => GetValue() ?? Strings.Progress_TimeElapsed; }
        /// <summary>
        /// PatchingDone_WithError sits apart from PatchingDone_Success in the list, but position
        /// does not matter to lookup.
        /// </summary>
        [Obsolete]
        internal static string PatchingDone_WithError { get => GetValue() ?? Strings.PatchingDone_WithError; }
        /// <summary>
        /// Example: with no translation installed, FindLocale reports a location other than
        /// CommonData. Ready then shows Strings.Ready and IsOutdated stays false.
        /// </summary>
        internal static string Ready { get => GetValue() ?? Strings.Ready; }
        internal static string RestartNeeded { get => GetValue() ?? Strings.RestartNeeded; }
        internal static string RightClick { get => GetValue() ?? Strings.RightClick; }
        /// <summary>
        /// row_header keeps its lower case and underscore in the key.
        /// </summary>
        internal static string row_header { get => GetValue() ?? Strings.row_header; }
        internal static string RTB_menu { get => GetValue() ?? Strings.RTB_menu; }
        /// <summary>
        /// SafeMode and Settings resolve independently.
        /// </summary>
        internal static string SafeMode { get => GetValue() ?? Strings.SafeMode; }
        internal static string Settings { get => GetValue() ?? Strings.Settings; }
        internal static string Settings_ConfigDlg { get => GetValue() ?? Strings.Settings_ConfigDlg; }
        internal static string Settings_FolderDocsDesc { get => GetValue() ?? Strings.Settings_FolderDocsDesc; }
        internal static string Settings_FolderGameDesc { get => GetValue() ?? Strings.Settings_FolderGameDesc; }
        internal static string Settings_FolderSaveDesc { get => GetValue() ?? Strings.Settings_FolderSaveDesc; }
        internal static string Settings_Folders_Desc { get => GetValue() ?? Strings.Settings_Folders_Desc; }
        internal static string Settings_Folders_Enabled { get => GetValue() ?? Strings.Settings_Folders_Enabled; }
        /// <summary>
        /// Settings_Folders_Intro still resolves through the common pattern. Only the attribute
        /// sets it apart.
        /// </summary>
        [NotUsed]
        internal static string Settings_Folders_Intro { get => GetValue() ?? Strings.Settings_Folders_Intro; }
        internal static string Settings_LeaveWarn { get => GetValue() ?? Strings.Settings_LeaveWarn; }
        /// <summary>
        /// Settings_LocaleDesc resolves against the translation for the current culture. It changes
        /// once the culture object changes and the file is reread.
        /// </summary>
        internal static string Settings_LocaleDesc { get => GetValue() ?? Strings.Settings_LocaleDesc; }
        /// <summary>
        /// The attribute text has no bearing on the lookup. Only the translation file or
        /// Strings.Settings_Placeholder supplies what is shown.
        /// </summary>
        [UpdatedValue("Recherche une chaîne localisée semblable à Currently this is just a placeholder.\n[Click here to open the {0} dialog]", Timestamp = 1642759)]
        internal static string Settings_Placeholder { get => GetValue() ?? Strings.Settings_Placeholder; }
        /// <summary>
        /// Settings_Saved and Settings_Saving are separate keys that differ in only a few letters.
        /// </summary>
        internal static string Settings_Saved { get => GetValue() ?? Strings.Settings_Saved; }
        internal static string Settings_Saving { get => GetValue() ?? Strings.Settings_Saving; }
        /// <summary>
        /// The Settings_Tab keys are each looked up on their own, with individual fallbacks.
        /// </summary>
        internal static string Settings_TabAbout { get => GetValue() ?? Strings.Settings_TabAbout; }
        internal static string Settings_TabAdvanced { get => GetValue() ?? Strings.Settings_TabAdvanced; }
        internal static string Settings_TabAdvanced_Desc { get => GetValue() ?? Strings.Settings_TabAdvanced_Desc; }
        internal static string Settings_TabGeneral { get => GetValue() ?? Strings.Settings_TabGeneral; }
        internal static string Settings_TabGame { get => GetValue() ?? Strings.Settings_TabGame; }
        internal static string Settings_TabFolders { get => GetValue() ?? Strings.Settings_TabFolders; }
        internal static string Settings_TabUpdate { get => GetValue() ?? Strings.Settings_TabUpdate; }
        internal static string Settings_UpdateDlg { get => GetValue() ?? Strings.Settings_UpdateDlg; }
        /// <summary>
        /// SettingsDefault has no underscore and is a different key from Settings and from the
        /// Settings_ group.
        /// </summary>
        internal static string SettingsDefault { get => GetValue() ?? Strings.SettingsDefault; }
        /// <summary>
        /// The SettingsHint_ keys each fall back to their own Strings member when absent from the
        /// file.
        /// </summary>
        internal static string SettingsHint_FileXNotFound { get => GetValue() ?? Strings.SettingsHint_FileXNotFound; }
        internal static string SettingsHint_FolderNotFound { get => GetValue() ?? Strings.SettingsHint_FolderNotFound; }
        internal static string SettingsHint_FolderXNotFound { get => GetValue() ?? Strings.SettingsHint_FolderXNotFound; }
        /// <summary>
        /// SettingsHint_LocFileNotFound goes through the same lookup as everything else. If no
        /// translation is active, it comes from Strings like any other key.
        /// </summary>
        internal static string SettingsHint_LocFileNotFound { get => GetValue() ?? Strings.SettingsHint_LocFileNotFound; }
        internal static string SettingsHint_PathNotValid { get => GetValue() ?? Strings.SettingsHint_PathNotValid; }
        internal static string SettingsHint_PathXNotValid { get => GetValue() ?? Strings.SettingsHint_PathXNotValid; }
        internal static string SettingsHint_SelectProperLang { get => GetValue() ?? Strings.SettingsHint_SelectProperLang; }
        /// <summary>
        /// SizeFormats returns its whole value from the file or from Strings, with no splitting
        /// here.
        /// </summary>
        internal static string SizeFormats { get => GetValue() ?? Strings.SizeFormats; }
        internal static string Sorry_OnlyHHorRoom { get => GetValue() ?? Strings.Sorry_OnlyHHorRoom; }
        internal static string SortBy { get => GetValue() ?? Strings.SortBy; }
        /// <summary>
        /// The Summary_ keys resolve independently. A file may translate only some of them.
        /// </summary>
        internal static string Summary_CustomPaths { get => GetValue() ?? Strings.Summary_CustomPaths; }
        internal static string Summary_Duplicates { get => GetValue() ?? Strings.Summary_Duplicates; }
        internal static string Summary_Extras { get => GetValue() ?? Strings.Summary_Extras; }
        internal static string Summary_Installed { get => GetValue() ?? Strings.Summary_Installed; }
        internal static string Summary_MissingDLC { get => GetValue() ?? Strings.Summary_MissingDLC; }
        internal static string Summary_MissingCC { get => GetValue() ?? Strings.Summary_MissingCC; }
        internal static string Summary_Overrides { get => GetValue() ?? Strings.Summary_Overrides; }
        /// <summary>
        /// TheSims4 and TheSims4IsLocalized are separate lookups.
        /// </summary>
        internal static string TheSims4 { get => GetValue() ?? Strings.TheSims4; }
        internal static string TheSims4IsLocalized { get => GetValue() ?? Strings.TheSims4IsLocalized; }
        /// <summary>
        /// The ThumbInfo_ keys, including FloorFormat and FloorFormat2, are each matched by full
        /// name.
        /// </summary>
        internal static string ThumbInfo_FloorBaseFormat { get => GetValue() ?? Strings.ThumbInfo_FloorBaseFormat; }
        internal static string ThumbInfo_FloorFormat { get => GetValue() ?? Strings.ThumbInfo_FloorFormat; }
        internal static string ThumbInfo_FloorFormat2 { get => GetValue() ?? Strings.ThumbInfo_FloorFormat2; }
        internal static string ThumbInfo_FloorGround { get => GetValue() ?? Strings.ThumbInfo_FloorGround; }
        internal static string ThumbInfo_Lot { get => GetValue() ?? Strings.ThumbInfo_Lot; }
        internal static string ThumbInfo_SimNameFormat { get => GetValue() ?? Strings.ThumbInfo_SimNameFormat; }
        /// <summary>
        /// These two properties go through the same lookup as the rest. A translation that is
        /// outdated but still used (1.4 or later) can therefore supply its own wording for the
        /// warning about itself.
        /// </summary>
        internal static string TranslationOutdated { get => GetValue() ?? Strings.TranslationOutdated; }
        /// <summary>
        /// Example with the app at 1.6: a 1.5 file sets IsOutdated, and this text comes from that
        /// file if it holds the key. A 1.3 file also sets IsOutdated, but this text comes from
        /// Strings, since none of its entries were kept.
        /// </summary>
        internal static string TranslationOutdatedMsg { get => GetValue() ?? Strings.TranslationOutdatedMsg; }
        /// <summary>
        /// Type, Column_Type and FP_Type are three separate keys.
        /// </summary>
        internal static string Type { get => GetValue() ?? Strings.Type; }
        internal static string UniPlugin { get => GetValue() ?? Strings.UniPlugin; }
        /// <summary>
        /// unknown keeps its lower case as part of the key.
        /// </summary>
        internal static string unknown { get => GetValue() ?? Strings.unknown; }
        internal static string UsedPacksInfos { get => GetValue() ?? Strings.UsedPacksInfos; }
        /// <summary>
        /// Wait and Wait_NoDots are distinct keys, each with its own fallback.
        /// </summary>
        internal static string Wait { get => GetValue() ?? Strings.Wait; }
        internal static string Wait_NoDots { get => GetValue() ?? Strings.Wait_NoDots; }
        internal static string Warning { get => GetValue() ?? Strings.Warning; }
        /// <summary>
        /// The Web_ keys are resolved one by one against the cached dictionary.
        /// </summary>
        internal static string Web_by { get => GetValue() ?? Strings.Web_by; }
        internal static string Web_Downloads { get => GetValue() ?? Strings.Web_Downloads; }
        internal static string Web_FindMore { get => GetValue() ?? Strings.Web_FindMore; }
        internal static string Web_Loading { get => GetValue() ?? Strings.Web_Loading; }
        internal static string Web_More { get => GetValue() ?? Strings.Web_More; }
        /// <summary>
        /// Web_OfflineMessage, Web_OfflineRetry and Web_OfflineTitle each need their own entry to
        /// be translated.
        /// </summary>
        internal static string Web_OfflineMessage { get => GetValue() ?? Strings.Web_OfflineMessage; }
        internal static string Web_OfflineRetry { get => GetValue() ?? Strings.Web_OfflineRetry; }
        internal static string Web_OfflineTitle { get => GetValue() ?? Strings.Web_OfflineTitle; }
        internal static string Web_Recents { get => GetValue() ?? Strings.Web_Recents; }
        internal static string Web_ShowMore { get => GetValue() ?? Strings.Web_ShowMore; }
        internal static string Web_WhatsNew { get => GetValue() ?? Strings.Web_WhatsNew; }
        /// <summary>
        /// The last property in the list. New ones can go anywhere, since lookup is by name, not by
        /// position.
        /// </summary>
        internal static string wv2_notinstalled { get => GetValue() ?? Strings.wv2_notinstalled; }
        /// <summary>
        /// Like n_file and "or", this key is looked up exactly as spelled. GetString("you") reaches
        /// the same file entry first, then falls back through Strings.ResourceManager with
        /// Strings.Culture, and finally to the key itself.
        /// </summary>
        internal static string you { get => GetValue() ?? Strings.you; }
    }
}
