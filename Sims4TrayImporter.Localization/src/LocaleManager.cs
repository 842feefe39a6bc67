/*
 * Discovers the UI languages available to the program, resolves a requested culture code to one of
 * them, switches the default UI culture, and builds language menus. It also imports locale text
 * files and exports a template locale file. GetLocales collects built-in locales from
 * satellite-assembly subfolders beside the executable and file-based locales from a shared folder,
 * then caches the sorted list with English first. FindLocale, SetLanguage and both
 * GenerateMenuItems overloads read that cache and fill it on demand, and ImportLocale clears it so
 * the next read rescans. ExportNewLocale works alone, reading string properties by reflection and
 * their English values from a ResourceManager.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Text;
using SeldaZa.Windows.Forms;
using SeldaZa.Text;

namespace Sims4TrayImporter.Localization
{
   public class LocaleManager
   {
      /// <summary>
      /// Created lazily on the first read of Default and shared afterwards.
      /// </summary>
      private static LocaleManager sDefault;
      /// <summary>
      /// Locale name chosen through SetLanguage or Current; null means nothing was chosen, so
      /// Current falls back to the installed OS UI culture.
      /// </summary>
      private string mCurrent;
      /// <summary>
      /// Set only through IsAuto; once it has a value it replaces the "is mCurrent null" test.
      /// </summary>
      private bool? mUserDefined;
      /// <summary>
      /// Sorted locale list built by GetLocales, with index 0 the English entry; reused until
      /// ImportLocale sets it back to null.
      /// </summary>
      private LocaleDesc[] localesCache;

      /// <summary>
      /// When true, GetLocales skips the custom locale folder and lists only English and the
      /// satellite-assembly locales.
      /// </summary>
      public static bool SafeMode { get; set; }
      
      public static LocaleManager Default
      {
         get
         {
            if (sDefault == null)
            {
               sDefault = new LocaleManager();
            }
            return sDefault;
         }
      }

      public string CustomLocalePath
      {
         get
         {
            // Folder in common application data where ImportLocale copies locale files and
            // GetCustomLocales scans for them.
            return Path.Combine(ApplicationHelper.CommonAppDataPath, "locales");
         }
      }

      public string Current
      {
         get
         {
            // Falls back to the installed OS UI culture, not the calling thread's current UI
            // culture.
            return mCurrent ?? CultureInfo.InstalledUICulture.Name;
         }
         set
         {
            mCurrent = value;
         }
      }

      /// <summary>
      /// Gets a value indicating whether this instance is auto.
      /// </summary>
      /// <value>
      /// 	<c>true</c> if this instance is auto; otherwise, <c>false</c>.
      /// </value>
      public bool IsAuto
      {
         get
         {
            // An explicit IsAuto assignment wins. Otherwise the mode is auto only while no locale
            // has been chosen, so after SetLanguage stores "de-DE" IsAuto reads false.
            return mUserDefined.HasValue ? !mUserDefined.Value : mCurrent == null;
         }
         set
         {
            mUserDefined = !value;
         }
      }


      /// <summary>
      /// Returns the cached array when present. Otherwise it builds English, then each
      /// satellite-assembly locale, then the custom file locales, and sorts them with English
      /// first.
      /// </summary>
      public LocaleDesc[] GetLocales()
      {
         if (localesCache != null)
         {
            return localesCache;
         }

         // The executable's file name, without extension, gives the satellite resource file name
         // looked for in each subfolder.
         string exePath = Environment.GetCommandLineArgs()[0];
         string applicationPath = Application.StartupPath;
         string nativeName = Path.GetFileNameWithoutExtension(exePath);
         
         // Removes the 7-character ".vshost" suffix so the satellite file name matches that of the
         // plain executable.
         if (nativeName.EndsWith(".vshost", StringComparison.InvariantCultureIgnoreCase))
         {
            nativeName = nativeName.Substring(0, nativeName.Length - 7);
         }

         string localeNativeFile = nativeName + ".resources.dll";

         List<LocaleDesc> locales = new List<LocaleDesc>(10)
         {
            new LocaleDesc("en", "English"),
         };

         // A subfolder counts as a locale only if it holds the satellite file and its name is a
         // culture name. GetCultureInfo throws for any other folder name, and the catch moves on
         // to the next folder.
         foreach (string subDir in Directory.EnumerateDirectories(applicationPath))
         {
            try
            {
               string localeCode = Path.GetFileName(subDir);
               if (!"bin".Equals(localeCode, StringComparison.InvariantCultureIgnoreCase))
               {
                  if (!File.Exists(Path.Combine(subDir, localeNativeFile)))
                  {
                     continue;
                  }
                  CultureInfo installedLocale = CultureInfo.GetCultureInfo(localeCode);
                  locales.Add(new LocaleDesc(installedLocale.Name, installedLocale.EnglishName));
               }
            }
            catch
            {
               // just bypass to next
            }
         }

         // Each file locale passes through CleanAndSimplify before the built-in entries are
         // compared with it, so the comparison uses the simplified names.
         if (!SafeMode)
         {
            List<LocaleDesc> otherLocales = new List<LocaleDesc>(10);
            string[] localFileLocales = GetCustomLocales(CustomLocalePath);
            AppendLocales(otherLocales, localFileLocales);

            CleanAndSimplify(otherLocales);
            // Marks each built-in entry whose name matches a file locale. GenerateMenuItems then
            // skips marked entries, so only the file-based one appears in the menu.
            for (int j = 0; j < locales.Count; j++)
            {
               for (int i = 0; i < otherLocales.Count; i++)
               {
                  if (otherLocales[i].Name.Equals(locales[j].Name, StringComparison.InvariantCultureIgnoreCase))
                  {
                     locales[j].IsOverrided = true;
                  }
               }
            }
            
            locales.AddRange(otherLocales.OrderBy(k => k.Name));
         }

         // The "en" entry is keyed as the empty string, so it sorts to index 0. FindLocale falls
         // back to index 0, and the menu builders use it for the default item.
         localesCache = locales.OrderBy(k => k.Name.Equals("en", StringComparison.InvariantCultureIgnoreCase) ? string.Empty : k.Name).ToArray();
         return localesCache;
      }

      /// <summary>
      /// Turns names from GetCustomLocales into CommonData entries. A later name that resolves to
      /// an already listed culture replaces the earlier entry, so each culture appears once.
      /// </summary>
      private void AppendLocales(List<LocaleDesc> locales, IEnumerable<string> otherLocales)
      {
         foreach (string filename in otherLocales)
         {
            try
            {
               // Drops the "*" marker and turns underscores into hyphens so the name parses as a
               // culture, e.g. "*pt_BR" becomes "pt-BR".
               string locale = filename.TrimStart('*').Replace('_', '-');
               if (locale.Length > 2)
               {
                  // Maps the older Chinese codes to the script-based neutral cultures, e.g. "chs"
                  // and "zh-chs" to "zh-hans".
                  switch (locale.ToLowerInvariant())
                  {
                     case "chs":
                     case "zh-chs":
                        locale = "zh-hans";
                        break;
                     case "cht":
                     case "zh-cht":
                        locale = "zh-hant";
                        break;
                  }
               }
               CultureInfo remoteLocale = CultureInfo.GetCultureInfo(locale);
               // Skips cultures whose Windows three-letter language name is "ZZZ". Names that are
               // not cultures at all throw and are skipped by the catch.
               if (remoteLocale.ThreeLetterWindowsLanguageName == "ZZZ")
               {
                  continue;
               }
               
               // Uses the culture's canonical spelling, e.g. "pt-br" becomes "pt-BR", so the
               // duplicate check and later lookups compare like with like.
               locale = remoteLocale.Name;
               int i = locales.FindIndex(k => locale.Equals(k.Name, StringComparison.InvariantCultureIgnoreCase));
               if (i != -1)
               {
                  locales.RemoveAt(i);
               }
               // FileName keeps the spelling found on disk: "*pt_BR" gives "locale_pt_BR.txt",
               // even though Name becomes "pt-BR".
               locales.Add(new LocaleDesc(remoteLocale.Name, remoteLocale.EnglishName, LocaleLocation.CommonData)
               {
                  FileName = "locale_" + filename.TrimStart('*') + ".txt"
               });
            }
            catch
            {
            }
         }
      }

      /// <summary>
      /// Renames a regional entry to its neutral two-letter culture when no other entry shares its
      /// two-letter prefix. For example, a lone "pt-BR" becomes "pt" (English name from that
      /// culture). When "pt-BR" and "pt-PT" are both present, both stay unchanged. The Name setter
      /// keeps the previous name in OriginalName.
      /// </summary>
      private void CleanAndSimplify(List<LocaleDesc> locales)
      {
         for (int i = 0; i < locales.Count; i++)
         {
            string localeName = locales[i].Name;
            string parentName = localeName.Substring(0, 2);

            List<int> duplicates = new List<int>();
            for (int j = 0; j < locales.Count; j++)
            {
               if (j != i && locales[j].Name.StartsWith(parentName))
               {
                  duplicates.Add(j);
               }
            }
            if (duplicates.Count == 0 && localeName.Length > 2)
            {
               CultureInfo parentLocale = CultureInfo.GetCultureInfo(parentName);
               locales[i].Name = parentLocale.Name;
               locales[i].EnglishName = parentLocale.EnglishName;
            }
         }
      }

      private string[] GetDefaultLocales()
      {
         return new string[0];
      }

      /// <summary>
      /// Scans the folder for "locale_*.txt" files and returns culture-like suffixes. Two-letter
      /// codes other than "en" are returned as they are, and longer accepted codes get a leading
      /// "*". A missing folder gives an empty array.
      /// </summary>
      private string[] GetCustomLocales(string path)
      {
         if (Directory.Exists(path))
         {
            List<string> customLocales = new List<string>(10);
            foreach (string filename in Directory.EnumerateFiles(path, "locale_??*.txt"))
            {
               try
               {
                  // Substring(7) removes the "locale_" prefix from the file name.
                  string testLocale = Path.GetFileNameWithoutExtension(filename).Substring(7);
                  if (testLocale.Length == 2)
                  {
                     if ("en".Equals(testLocale, StringComparison.InvariantCultureIgnoreCase))
                     {
                        continue;
                     }
                     customLocales.Add(testLocale);
                  }
                  else if (testLocale.Length > 2
                     && !"default".Equals(testLocale, StringComparison.InvariantCultureIgnoreCase)
                     && !testLocale.StartsWith("en", StringComparison.InvariantCultureIgnoreCase))
                  {
                     // An underscore separator is preferred; a hyphen is looked for only when
                     // there is no underscore.
                     int invariant = testLocale.IndexOf('_');
                     if (invariant == -1)
                     {
                        invariant = testLocale.IndexOf('-');
                     }
                     // && binds tighter than ||, so this accepts a separator at index 2 or 3, or a
                     // bare three-letter code with no separator.
                     if (invariant == 2 || invariant == 3 || invariant == -1 && testLocale.Length == 3)
                     {
                        // Rejects suffixes longer than 4 characters: "sr-Latn-RS" has "Latn-RS" (7
                        // characters) after the separator and is skipped, while "pt_BR" is
                        // accepted as "*pt_BR".
                        if (invariant != -1 && testLocale.Length - (invariant + 1) > 4)
                        {
                           continue;
                        }
                        customLocales.Add("*" + testLocale);
                     }
                  }
               }
               catch
               {
                  // just bypass to next
               }
            }
            return customLocales.ToArray();
         }
         return new string[0];
      }

      /// <summary>
      /// Resolution order: first the parent chain of a specific name, then an exact or two-letter
      /// match, then any entry sharing the two-letter prefix, then English at index 0.
      /// </summary>
      public LocaleDesc FindLocale(string locale)
      {
         if (localesCache == null)
         {
            localesCache = GetLocales();
         }

         // An empty code, "default" or "auto" means the installed OS UI culture. The resulting
         // code must have at least two characters, or Substring throws.
         string searchLocale = (string.IsNullOrWhiteSpace(locale) || "default".Equals(locale, StringComparison.InvariantCultureIgnoreCase) || "auto".Equals(locale, StringComparison.InvariantCultureIgnoreCase))
            ? CultureInfo.InstalledUICulture.Name
            : locale;
         string parentLocale = searchLocale.Substring(0, 2);

         LocaleDesc result = null;
         LocaleDesc partialResult = null;

         // For a specific name such as "de-AT", tries "de-AT" and then "de". Each pass scans the
         // cache from the end, so file locales, which sort after the built-in ones, win over
         // built-in entries of the same name. An unknown culture name throws from GetCultureInfo.
         if (searchLocale.Length > 2)
         {
            string[] localeNames = GetCompatibleCultureNames(searchLocale);
            for (int i = 0; i < localeNames.Length && result == null; i++)
            {
               for (int k = localesCache.Length - 1; k >= 0; k--)
               {
                  if (localeNames[i].Equals(localesCache[k].Name, StringComparison.InvariantCultureIgnoreCase))
                  {
                     result = localesCache[k];
                     break;
                  }
               }
            }
         }

         // Because the scan runs backwards and partialResult is overwritten on each match, the
         // lowest-index entry sharing the prefix is kept. Searching "pt-PT" with only "pt-BR"
         // cached yields "pt-BR".
         if (result == null)
         {
            for (int i = localesCache.Length - 1; i >= 0; i--)
            {
               if (localesCache[i].Name.Equals(searchLocale, StringComparison.InvariantCultureIgnoreCase)
                  || localesCache[i].Name.Equals(parentLocale, StringComparison.InvariantCultureIgnoreCase))
               {
                  result = localesCache[i];
                  break;
               }
               if (localesCache[i].ParentName.Equals(parentLocale, StringComparison.InvariantCultureIgnoreCase))
               {
                  partialResult = localesCache[i];
               }
            }
         }
         return result ?? partialResult ?? localesCache[0];
      }

      private string[] GetCompatibleCultureNames(string cultureName)
      {
         return GetCompatibleCultureNames(CultureInfo.GetCultureInfo(cultureName));
      }

      /// <summary>
      /// Follows Parent until the invariant culture, which has an empty name, collecting names from
      /// most to least specific. For example, "zh-Hant-TW" gives "zh-Hant-TW", "zh-Hant", "zh".
      /// </summary>
      private string[] GetCompatibleCultureNames(CultureInfo culture)
      {
         List<string> result = new List<string>();
         CultureInfo cultureParent = culture;
         while (cultureParent != null && !string.IsNullOrWhiteSpace(cultureParent.Name))
         {
            try
            {
               result.Add(cultureParent.Name);
               cultureParent = cultureParent.Parent;
            }
            catch
            {
               break;
            }
         }
         return result.ToArray();
      }

      /// <summary>
      /// Устанавливает локализацию соответствующую указанному лингво-коду.
      /// </summary>
      /// <param name="locale">Лингво-код (например, ru-RU или pt).</param>
      /// <param name="reboot">if set to <c>true</c> [reboot].</param>
      /// <returns>true если локализация была успешно установлена.
      /// Результат false может возвращаться если не была найдена локализация соответствующая указанному лингво-коду либо была указана локализация соответствующая локализации установленной в данный момент.</returns>
      public bool SetLanguage(string locale, bool reboot = false)
      {
         string realLocale;

         // A two-letter code is widened to a specific culture, for example "de" to "de-DE"; where
         // that doubled form is no culture, the language's own specific culture is taken, for
         // example "ja" to "ja-JP". "en" returns false when the UI is already English. "zh" maps
         // to Traditional Chinese.
         if (locale.Length == 2)
         {
            switch (locale)
            {
               case "en":
                  if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en")
                  {
                     return false;
                  }
                  realLocale = "en-US";
                  break;
               case "zh":
                  realLocale = "zh-Hant";
                  break;
               default:
                  realLocale = locale.ToLowerInvariant() + "-" + locale.ToUpperInvariant();
                  if (!CultureInfo.GetCultures(CultureTypes.SpecificCultures).Any(c => c.Name.Equals(realLocale, StringComparison.OrdinalIgnoreCase)))
                  {
                     realLocale = CultureInfo.CreateSpecificCulture(locale).Name;
                  }
                  break;
            }
         }
         else
         {
            // Codes longer than two characters go to FindLocale unchanged. FindLocale may resolve
            // them to a parent, a sibling region or English.
            realLocale = locale;
         }

         LocaleDesc foundLocale = FindLocale(realLocale);
         return SetLanguage(foundLocale, reboot);
      }

      /// <summary>
      /// Устанавливает локализацию соответствующую указанному лингво-коду.
      /// </summary>
      /// <param name="reboot">if set to <c>true</c> [reboot].</param>
      /// <returns>true если локализация была успешно установлена.
      /// Результат false может возвращаться если в параметре указана локализация соответствующая локализации установленной в данный момент.</returns>
      public bool SetLanguage(LocaleDesc locale, bool reboot = false)
      {
         // Compares object references with the entry the calling thread's current UI culture
         // resolves to. Both come from the same cache, so resolving to the same entry means
         // nothing changes and false is returned.
         LocaleDesc prevLocale = FindLocale(CultureInfo.CurrentUICulture.Name);
         if (!ReferenceEquals(locale, prevLocale))
         {
            // With reboot true, only mCurrent is recorded and the running UI culture stays as it
            // is. A later call therefore still compares against the old culture.
            if (!reboot)
            {
               // CreateSpecificCulture turns a neutral name into a regional culture, e.g. "de"
               // into "de-DE". Setting the default affects threads that have not set their own UI
               // culture.
               CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CreateSpecificCulture(locale.Name);
            }
            mCurrent = locale.Name;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Adds one radio-check item per entry after index 0 unless IsOverrided is set, and uses
      /// index 0 to label defaultItem. Returns true when the cache holds more than English, even if
      /// each item failed and was skipped.
      /// </summary>
      public bool GenerateMenuItems(MenuItem parentMenu, MenuItem defaultItem = null, int inserPosition = -1, EventHandler onClick = null)
      {
         if (localesCache == null)
         {
            localesCache = GetLocales();
         }
         if (localesCache != null)
         {
            try
            {
               if (defaultItem != null)
               {
                  CultureInfo locale = CultureInfo.GetCultureInfo(localesCache[0].Name);
                  defaultItem.Text = locale.NativeName.FirstLetterToUpper() + "\t" + locale.DisplayName.FirstLetterToUpper();
               }
            }
            catch { }

            if (localesCache.Length > 1)
            {
               int itemsCount = 0;
               foreach (LocaleDesc lc in localesCache.Skip(1))
               {
                  if (!lc.IsOverrided)
                  {
                     try
                     {
                        CultureInfo locale = CultureInfo.GetCultureInfo(lc.Name);
                        // Tag holds the culture name string, while the ToolStripMenuItem overload
                        // stores the LocaleDesc itself.
                        MenuItem menuItem = new MenuItem(locale.NativeName.FirstLetterToUpper() + "\t" + locale.DisplayName.FirstLetterToUpper(), onClick)
                        {
                           Tag = lc.Name,
                           Name = "miLang" + lc.Name,
                           RadioCheck = true,
                        };
                        parentMenu.MenuItems.Add(menuItem);
                        itemsCount++;
                     }
                     catch
                     {
                     }
                  }
               }
               // Items were appended at the end, so each pass moves the item at inserPosition to
               // the end until the new items start there. With A,B,C, inserPosition 1 and new X,Y:
               // A,B,C,X,Y, then A,C,X,Y,B, then A,X,Y,B,C.
               if (itemsCount > 0 && inserPosition != -1)
               {
                  for (int i = inserPosition; i < parentMenu.MenuItems.Count - itemsCount; i++)
                  {
                     parentMenu.MenuItems[inserPosition].Index = parentMenu.MenuItems.Count - 1; // помещает элемент в конец родительского объекта, смещая остальные назад по списку, начиная со второго
                  }
               }
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Same selection as the MenuItem overload, but items are inserted directly at consecutive
      /// positions starting at inserPosition, or appended when it is -1.
      /// </summary>
      public bool GenerateMenuItems(ToolStripMenuItem parentMenu, ToolStripMenuItem defaultItem = null, int inserPosition = -1, EventHandler onClick = null)
      {
         if (localesCache == null)
         {
            localesCache = GetLocales();
         }
         if (localesCache != null)
         {
            try
            {
               if (defaultItem != null)
               {
                  CultureInfo locale = CultureInfo.GetCultureInfo(localesCache[0].Name);
                  defaultItem.Text = locale.NativeName.FirstLetterToUpper() + "\t" + locale.DisplayName.FirstLetterToUpper();
               }
            }
            catch { }

            if (localesCache.Length > 1)
            {
               int pos = inserPosition;
               foreach (LocaleDesc lc in localesCache.Skip(1))
               {
                  if (!lc.IsOverrided)
                  {
                     try
                     {
                        CultureInfo locale = CultureInfo.GetCultureInfo(lc.Name);
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(locale.NativeName.FirstLetterToUpper() + "\t" + locale.DisplayName.FirstLetterToUpper(), null, onClick)
                        {
                           Tag = lc,
                           Name = "miLang" + lc,
                        };
                        if (inserPosition == -1)
                        {
                           parentMenu.DropDownItems.Add(menuItem);
                        }
                        else
                        {
                           parentMenu.DropDownItems.Insert(pos++, menuItem);
                        }
                     }
                     catch
                     {
                     }
                  }
               }
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="filename">Локаль</param>
      /// <returns></returns>
      public bool ImportLocale(string filename, out string localeFilename)
      {
         // Runs before anything is copied, so if Load throws, the folder is left untouched and the
         // exception reaches the caller.
         LocaleFile.Load(filename);

         string outFile = Path.Combine(CustomLocalePath, Path.GetFileName(filename));

         // Importing a file that is already in the locales folder reports no new file name and
         // leaves the file where it is.
         if (!filename.Equals(outFile, StringComparison.InvariantCultureIgnoreCase))
         {
            localeFilename = outFile;
            if (File.Exists(outFile))
            {
               File.Delete(outFile);
            }
         }
         else
         {
            localeFilename = null;
         }
         // CreateDirectory does nothing when the folder already exists, and it must run before
         // File.Copy.
         Directory.CreateDirectory(CustomLocalePath);
         if (localeFilename != null)
         {
            File.Copy(filename, outFile);
         }

         // Clearing the cache makes the next GetLocales, FindLocale or menu build rescan and
         // include the imported file.
         localesCache = null;

         return true;
      }

      /// <summary>
      /// Checks by file name only, matching the target path that ImportLocale would overwrite.
      /// </summary>
      public bool LocaleExists(string filename)
      {
         return File.Exists(Path.Combine(CustomLocalePath, Path.GetFileName(filename)));
      }

      /// <summary>
      /// Writes a template locale file: a header, the class name and a dashed line, then one
      /// "[Name,&lt;tabs&gt;value]" line per string property, filled with the en-US resource value.
      /// A type named "StringsLocale" is paired with its sibling type "Strings", and their
      /// properties are merged by name.
      /// </summary>
      public void ExportNewLocale(string filename, Type localeType, string version = "1.0.0.0", string author = null, string updateDate = null, string releaseDate = null, string locale = null, bool removeUnused = false)
      {
         IEnumerable<DoubleProperty> runtimeProperties;
         Type metadataType;

         if (localeType.Name == "StringsLocale")
         {
            // For "A.B.StringsLocale" this builds "A.B.Strings" from the namespace prefix before
            // the type name.
            string metadataName = localeType.FullName.Substring(0, localeType.FullName.LastIndexOf(localeType.Name)) + "Strings";

            Type localeWithMetadata = localeType.Assembly.GetType(metadataName, false);

            // Only non-public string properties, static or instance, are collected from both
            // types.
            IEnumerable<PropertyInfo> metadataProperties = from k in localeWithMetadata.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)
                                                           where k.PropertyType == typeof(string)
                                                           select k;

            IEnumerable<PropertyInfo> localeProperties = from k in localeType.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)
                                                         where k.PropertyType == typeof(string)
                                                         select k;

            // Grouping by name joins a property that exists in both types into one entry, and the
            // groups are ordered by name.
            var properties = from k in metadataProperties.Concat(localeProperties)
                             group k by k.Name into i
                             orderby i.Key
                             select i;

            List<DoubleProperty> doubleProperties = new List<DoubleProperty>(1000);

            foreach (var prop in properties)
            {
               DoubleProperty dp = new DoubleProperty
               {
                  Name = prop.Key,
               };

               // Within a group, a property not declared by StringsLocale goes to Property and one
               // declared by StringsLocale goes to AltProperty. For "Title" in both types,
               // Property is Strings.Title and AltProperty is StringsLocale.Title. A name found
               // only in StringsLocale has only AltProperty.
               int cnt = 0;
               foreach (PropertyInfo pi in prop)
               {
                  if (cnt == 0)
                  {
                     if (pi.DeclaringType.Name != "StringsLocale")
                     {
                        dp.Property = pi;
                     }
                     else
                     {
                        dp.AltProperty = pi;
                     }
                  }
                  else
                  {
                     if (pi.DeclaringType.Name == "StringsLocale")
                     {
                        dp.AltProperty = pi;
                     }
                     else
                     {
                        dp.Property = pi;
                     }
                  }
                  cnt = (cnt + 1) & 1;
               }
               doubleProperties.Add(dp);
            }

            if (removeUnused)
            {
               Type notUsedAttrType = localeType.Assembly.GetType("Sims4TrayImporter.Runtime.Attributes.NotUsedAttribute", false);
               // Keeps entries with no StringsLocale property. Other entries are kept only if that
               // property has neither [Obsolete] nor the NotUsed attribute; when the NotUsed type
               // is not found in the assembly, only [Obsolete] is checked.
               runtimeProperties = doubleProperties.Where(p => p.AltProperty == null
                  || p.AltProperty.GetCustomAttributes(typeof(ObsoleteAttribute), false).Length == 0
                  && (notUsedAttrType == null || p.AltProperty.GetCustomAttributes(notUsedAttrType, false).Length == 0));
            }
            else
            {
               runtimeProperties = doubleProperties;
            }
            // The header names the Strings type, not StringsLocale.
            metadataType = localeWithMetadata;
         }
         else
         {
            // For any other type, each non-public string property becomes an entry with only
            // Property set, sorted by name.
            runtimeProperties = from k in localeType.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)
                                where k.PropertyType == typeof(string)
                                orderby k.Name
                                select new DoubleProperty
                                {
                                   Name = k.Name,
                                   Property = k,
                                };
            metadataType = localeType;
         }

         StringBuilder content = new StringBuilder();
         // Lines end in CRLF. Missing version, author and dates fall back to placeholders, and the
         // name lines are fixed to English because the values come from en-US.
         content.Append("Version ")      // версия файла локали
            .Append(version ?? "1.0.0.0")
            .Append("\r\n")
            .Append("by ")               // автор
            .Append(author ?? "--")
            .Append("\r\n")
            .Append("update:  ")          // дата последнего обновления файла локали
            .Append(updateDate ?? "--")
            .Append("\r\n")
            .Append("release: ")
            .Append(releaseDate ?? "--")
            .Append("\r\n")
            .Append("name:    ")          // имя локали
            .Append("English")
            .Append("\r\n")
            .Append("native:  ")          // имя локали
            .Append("English")
            .Append("\r\n")
            .Append("\r\n")
            .Append("\r\n")
            .Append(metadataType.Name)          // имя класса локали
            .Append("\r\n")
            .Append("---------------")
            .Append("\r\n")
            ;

         // The longest name sets the tab column where every value starts.
         int maxLen = 0;

         foreach (DoubleProperty prop in runtimeProperties)
         {
            if (prop.Name.Length > maxLen)
            {
               maxLen = prop.Name.Length;
            }
         }

         CultureInfo en = new CultureInfo("en-US");
         ResourceManager resman;
         if (localeType.Name == "StringsLocale")
         {
            // Adding 7 keeps "Strings" from "StringsLocale", so the resources are read under the
            // same "A.B.Strings" name as metadataName.
            string resourceName = localeType.FullName.Substring(0, localeType.FullName.LastIndexOf(localeType.Name) + 7);
            Type type = localeType.Assembly.GetType(resourceName, false);
            resman = new ResourceManager(type.FullName, type.Assembly);
         }
         else
         {
            resman = new ResourceManager(localeType.FullName, localeType.Assembly);
         }

         foreach (DoubleProperty property in runtimeProperties)
         {
            if (removeUnused)
            {
               // Entries whose English text starts with "***obsolete" or "***notused" are left out
               // of the file.
               string s = resman.GetString(property.Name, en);
               if (s.StartsWith("***obsolete") || s.StartsWith("***notused"))
               {
                  continue;
               }
            }

            content.Append('[')
               .Append(property.Name)
               .Append(',')
               .Append('\t');

            // Tab stops every 8 columns. "[Name," is Name.Length+2 characters, rounded down to a
            // stop. With maxLen 20, a = 16; for a 5-letter name, b = 0, so 2 tabs follow the first
            // and the value starts at column 24, the same column the longest name reaches with its
            // single tab.
            int a = maxLen + 2 - ((maxLen + 2) % 8 & 7);
            int b = property.Name.Length + 2 - ((property.Name.Length + 2) % 8 & 7);
            int tabs = (a - b) / 8;
            if (tabs > 0)
            {
               content.Append(new string('\t', tabs));
            }

            string val = resman.GetString(property.Name, en);

            // Values containing a line break or starting or ending with whitespace are wrapped in
            // double quotes. Empty values and all others are written as they are.
            if (val.Length > 0 && (val.IndexOf('\r') != -1 || val.IndexOf('\n') != -1 || char.IsWhiteSpace(val[0]) || char.IsWhiteSpace(val[val.Length - 1])))
            {
               content.Append('"');
               content.Append(val);
               content.Append('"');
            }
            else
            {
               content.Append(val);
            }
            content.Append(']');
            content.Append("\r\n");
         }

         // File.OpenWrite does not truncate an existing file, so SetLength cuts it at the position
         // reached. Text still buffered in the writer is written from there when it is disposed,
         // so no tail of an older, longer file remains.
         using (FileStream fs = File.OpenWrite(filename))
         {
            using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8) { })
            {
               sw.Write(content.ToString());
               fs.SetLength(fs.Position);
            }
         }
      }

      /// <summary>
      /// Pairs the Strings property (Property) with the StringsLocale property (AltProperty) of the
      /// same name; either may be null.
      /// </summary>
      [DebuggerDisplay("{Name}")]
      private class DoubleProperty
      {
         public string Name;
         public PropertyInfo Property;
         public PropertyInfo AltProperty;

         public override string ToString()
         {
            return this.Name;
         }
      }

      /// <summary>
      /// Describes one available locale. Built-in entries from GetLocales use Default, and
      /// file-based entries use CommonData.
      /// </summary>
      [DebuggerDisplay("{Name} ({EnglishName}), {Location}, {FileName}")]
      public class LocaleDesc
      {
         private string mName;
         private string mOriginalName;
         private string mEnglishName;
         private LocaleLocation mLocation;
         private string mFileName;
         private bool mIsOverrided;
         private bool mIsOutdated;

         public LocaleDesc(string name) : this(name, null, LocaleLocation.Default)
         {
         }

         public LocaleDesc(string name, string englishName) : this(name, englishName, LocaleLocation.Default)
         {
         }

         /// <summary>
         /// Every constructor ends here, so Name is never null after construction.
         /// </summary>
         public LocaleDesc(string name, string englishName, LocaleLocation location)
         {
            if (name == null)
            {
               throw new ArgumentNullException("name");
            }

            mName = name;
            mEnglishName = englishName;
            mLocation = location;
         }

         public LocaleDesc(string name, string englishName, LocaleLocation location, string filename) : this(name, englishName, location)
         {
            mFileName = filename;
         }

         public string Name
         {
            get { return mName; }
            internal set
            {
               if (mName == null)
               {
                  throw new ArgumentNullException("value");
               }
               // Each rename stores the name just replaced, so after "pt-BR" becomes "pt",
               // OriginalName reads "pt-BR".
               mOriginalName = mName;
               mName = value;
            }
         }

         public string OriginalName
         {
            get { return mOriginalName ?? mName; }
            internal set { mOriginalName = value; }
         }

         public string EnglishName
         {
            get { return mEnglishName; }
            internal set { mEnglishName = value; }
         }

         public LocaleLocation Location
         {
            get { return mLocation; }
         }

         public string FileName
         {
            get
            {
               // An explicit file name wins, and Default entries have none. Otherwise the name is
               // derived from the pre-rename name, e.g. a CommonData "pt" renamed from "pt-BR"
               // gives "locale_pt-BR.txt".
               return mFileName != null ? mFileName : mLocation == LocaleLocation.Default ? null : "locale_" + (mOriginalName ?? mName) + ".txt";
            }
            internal set { mFileName = value; }
         }

         public bool IsParent
         {
            get { return mName != null && mName.Length == 2; }
         }

         public string ParentName
         {
            // The first two characters are compared with the two-letter prefix of the searched
            // code in FindLocale.
            get { return mName != null ? mName.Substring(0, 2) : null; }
         }

         public Version Version { get; internal set; }

         public bool IsOverrided
         {
            get { return mIsOverrided; }
            internal set { mIsOverrided = value; }
         }

         public bool IsOutdated
         {
            get { return mIsOutdated; }
            internal set { mIsOutdated = value; }
         }

         /// <summary>
         /// Equal when the names match exactly (case-sensitive) and the locations match. FindLocale
         /// and SetLanguage compare references instead.
         /// </summary>
         public override bool Equals(object obj)
         {
            LocaleDesc en = obj as LocaleDesc;
            if (en != null)
            {
               return this.mName == en.mName && this.mLocation == en.mLocation;
            }
            else
            {
               return base.Equals(obj);
            }
         }

         public override int GetHashCode()
         {
            // Uses the same two fields as Equals, so equal entries hash alike.
            return (this.mName ?? string.Empty).GetHashCode() ^ this.mLocation.GetHashCode();
         }
      }

      public enum LocaleLocation
      {
         /// <summary>
         /// Значение по умолчанию.
         /// </summary>
         Default = 0,
         /// <summary>
         /// Каталог установки программы.
         /// </summary>
         InstallDir,
         /// <summary>
         /// Каталог настроек для всех пользователей.
         /// </summary>
         CommonData,
      }
   }
}
