/*
 * Builds a plain-text diagnostic report and shows it in a read-only text box with Copy and Save
 * buttons. The report covers the app version, the OS, the .NET Framework, HKLM registry entries,
 * the saved settings and the game installation. ReadData builds it once, when the form is first
 * shown. ReadNETData, ReadMaxisData and ReadSettingsData each append a section to one shared
 * StringBuilder, and MaskUserName hides the Windows user name in every path before it is written.
 * Exceptions are caught inside the helpers and around the whole build, so a failure ends only that
 * part and the text still closes with "Done!".
 */
#region

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Sims4TrayImporter.Properties;
using Sims4.GameInfo;
using SeldaZa;
using SeldaZa.Utils;

#endregion

namespace Sims4TrayImporter.Dialogs
{
    internal class AppReportsForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private RichTextBox richTextBox1;
        private Button btnClose;
        private Button btnCopy;
        private Button btnSave;

        public AppReportsForm()
        {
            // The controls must exist before the lines below set their font, texts and context
            // menu.
            this.InitializeComponent();
            try {
                // Switches to a larger monospace font so the "Name : value" columns of the report
                // line up. If the font lookup throws, the designer font is kept.
                this.richTextBox1.Font = SeldaZa.Drawing.FontCache.Monospace(SeldaZa.Drawing.FontHelper.Larger(richTextBox1.Font.Size));
            } catch {}
            this.Text = StringsLocale.AppReports;
            // The localized resource holds all menu captions in one string, separated by '|'.
            RTBContextMenuGenerator.GenerateSystem(this.richTextBox1, 0, 0, StringsLocale.RTB_menu.Split('|'));
            this.btnSave.Text = StringsLocale.Dlg_BtnSave;
            this.btnCopy.Text = StringsLocale.Copy;
            this.btnClose.Text = StringsLocale.DlgAbout_btnOk;
            // Uses the icon of the first open form. If no form is open, the default icon stays.
            if (Application.OpenForms.Count > 0) {
                this.Icon = Application.OpenForms[0].Icon;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The report is built only after the window first appears, and OnShown fires once per
            // form, so the report is built once. The work still runs on the UI thread, so the
            // window does not respond until the report is done.
            this.ReadData();
        }

        private void ReadData()
        {
            // Every section appends to this builder, and its text replaces the text box content
            // only at the end. A report cut short by an exception is therefore still shown.
            var sb = new StringBuilder();
            try {
                #region App info
                sb.AppendLine("App info...").AppendLine(new string('-', 30)).AppendLine();
                sb.Append("Version  : ").Append(AppInfo.FullVersion).AppendLine();
                sb.AppendLine().AppendLine();
                #endregion
                #region OS info
                sb.AppendLine("OS infos...").AppendLine(new string('-', 30)).AppendLine();
                sb.Append("OSName   : ").Append(SeldaZaEnvironment.OSVersion.GetOSName() ?? StringsLocale.unknown).AppendLine();
                sb.Append("OSVersion: ").Append(Environment.OSVersion.Version).AppendLine();
                sb.Append("OSType   : ").Append((SeldaZaEnvironment.Is64BitOperatingSystem ? "64" : "32") + "-bit").AppendLine();
                sb.Append("Process  : ").Append((Environment.Is64BitProcess ? "64" : "32") + "-bit").AppendLine();
                sb.AppendLine().AppendLine();
                #endregion
                #region Registry
                // Picks two views so both the 32-bit and the 64-bit HKLM trees are listed. A
                // 64-bit process opens the 32-bit view explicitly as the primary and uses its own
                // default view as the alternate. A 32-bit process uses its default view as the
                // primary, opens the 64-bit view only on a 64-bit OS, and otherwise leaves the
                // alternate null.
                RegistryKey localMachine, localMachineAlt;
                if (Environment.Is64BitProcess) {
                    localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    localMachineAlt = Registry.LocalMachine;
                } else {
                    localMachine = Registry.LocalMachine;
                    localMachineAlt = Environment.Is64BitOperatingSystem ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64) : null;
                }
                // Both keys are disposed when the registry part ends; the using statement accepts
                // a null alternate.
                using (localMachine)
                using (localMachineAlt) {
                    #region NET Framework
                    sb.AppendLine("Framework Info...").AppendLine(new string('-', 30)).AppendLine();
                    sb.AppendLine("Reading .NET Framework version...");
                    // .NET detection reads only the primary view.
                    this.ReadNETData(sb, localMachine);
                    #endregion
                    #region Check local files
                    try {
                        // Library files expected beside the executable. Only their presence is
                        // checked.
                        var assemblies = new[] {
                            "S4TI.Core.dll",
                            "S4TI.FindPackage.Plugin.dll",
                            "S4TI.Imaging.dll",
                            "S4TI.LocaleManager.dll",
                            "S4TI.UniPlugin.dll",

                            "Sims4.Common.dll",
                            "Sims4.CSharp.dll",
                            "Sims4.CSharp.Extra.dll",
                            "Sims4.GameInfo.dll",
                            "Sims4.Package.dll",
                            "Sims4.PackageHelper.dll",
                            "Sims4.Resources.dll",
                            "Sims4.Resources.Extras.dll",
                            "Sims4.UserData.dll",

                            "SeldaZa.Common.dll",
                            "SeldaZa.Import.dll",

                            "ProtoBuffer.dll",
                            "SharpCompress.dll"
                        };
                        var err = new System.Collections.Generic.List<string>();
                        var dir = Application.StartupPath;
                        // Each name is tested in its own try, so an exception skips only that
                        // name. Missing names are collected first and printed after the loop.
                        foreach (var file in assemblies) {
                            try {
                                if (!File.Exists(Path.Combine(dir, file))) {
                                    err.Add(file);
                                }
                            } catch {}
                        }
                        foreach (var file in err) {
                            sb.AppendLine($">>>> [Error] Missing assembly '{file}'");
                        }
                    } catch {}
                    #endregion
                    #region Registry Keys
                    sb.AppendLine();
                    sb.AppendLine("Opening Registry...").AppendLine(new string('-', 30)).AppendLine();
                    sb.AppendLine("Listing keys for 'HKLM\\SOFTWARE\\Maxis':");
                    // Both views are listed in turn, so a key present in both appears twice, once
                    // under each note.
                    if (localMachine != null) {
                        sb.AppendLine("// note: 32-bit node");
                        this.ReadMaxisData(sb, localMachine, @"SOFTWARE\Maxis");
                    }
                    if (localMachineAlt != null) {
                        sb.AppendLine("// note: 64-bit node");
                        this.ReadMaxisData(sb, localMachineAlt, @"SOFTWARE\Maxis");
                    }
                    #endregion
                }
                sb.AppendLine().AppendLine();
                #endregion
                #region Settings
                sb.AppendLine("Reading 'Settings'...").AppendLine(new string('-', 30)).AppendLine();
                this.ReadSettingsData(sb);
                sb.AppendLine().AppendLine();
                #endregion
                #region GameInstallation
                sb.AppendLine("Reading Game info...").AppendLine(new string('-', 30)).AppendLine();
                sb.AppendLine("[The Sims 4 Installation]");
                sb.AppendLine("Name             : " + GameInstallation.Name);
                sb.AppendLine("Version          : " + GameInstallation.Version?.ToString());
                sb.AppendLine("DisplayName      : " + GameInstallation.DisplayName);
                sb.AppendLine("Locale           : " + GameInstallation.Locale);
                // Version may be null; the line then ends after the colon.
                sb.AppendLine("InstallDir       : " + this.MaskUserName(GameInstallation.InstallDir));
                sb.AppendLine("IsInstalled      : " + GameInstallation.IsInstalled);
                sb.AppendLine();
                // A null InstallDir makes the Path.Combine calls below throw. Control then jumps
                // to the outer catch, which skips the rest of the game section.
                var installDir = GameInstallation.InstallDir;
                var launcher = GameInstallation.Launcher;
                // Candidate executables with short labels. The last entry is the launcher path and
                // has no label.
                var exeValues = new[] {
                    new[] {Path.Combine(installDir, @"Game\Bin\TS4_x64.exe"), "x64"},
                    new[] {Path.Combine(installDir, @"Game\Bin_LE\TS4.exe"), "LE"},
                    new[] {Path.Combine(installDir, @"Game\Bin\TS4.exe"), "x86"},
                    new[] {Path.Combine(installDir, @"Game\Bin\TS4CAS.exe"), "demo"},
                    new[] {launcher, null}
                };
                // exeCount drops from 5 to 4 when the launcher equals one of the paths (ignoring
                // case), so that path is not printed twice. Example: if the launcher matches the
                // x64 path at i = 0, the loop stops after i = 3 and the launcher entry is never
                // printed. If nothing matches earlier, i = 4 compares the launcher with itself and
                // sets exeCount to 4 during the last pass, which still prints it.
                var exeCount = 5;
                for (var i = 0; i < exeCount; i++) {
                    var exePath = exeValues[i][0];
                    if (exeCount == 5 && StringComparer.OrdinalIgnoreCase.Equals(launcher, exePath)) {
                        exeCount = 4; //exclude
                    }
                    // Gives "(x64)", "(LE)" and so on. For the launcher entry the label is "()"
                    // because its second element is null. The label is empty only when the path
                    // itself is null.
                    var exeDesc = exeValues[i][0] != null ? "(" + exeValues[i][1] + ")" : "";
                    // The two pad widths keep the colons aligned: "ExePath " plus 8 characters
                    // matches "ExeExists " plus 6.
                    sb.AppendLine(string.Format("ExePath {1} : {0}", MaskUserName(exePath), exeDesc.PadRight(8)));
                    // A blank or null path reports False without touching the file system.
                    sb.AppendLine(string.Format("ExeExists {1} : {0}", !string.IsNullOrWhiteSpace(exePath) && File.Exists(exePath), exeDesc.PadRight(6)));
                }
                sb.AppendLine();
                var docsDir = GameInstallation.GetDocumentsDir();
                sb.AppendLine("DocumentsFolder  : " + MaskUserName(docsDir));
                sb.AppendLine("DocsFolderExists : " + (!string.IsNullOrWhiteSpace(docsDir) && Directory.Exists(docsDir)));
                var dataDir = GameInstallation.UserDataDir;
                var dispDataDir = MaskUserName(dataDir);
                // Passes "" instead of null; Directory.Exists returns false for both.
                var dataDirExists = Directory.Exists(dataDir ?? "");
                sb.AppendLine("UserData         : " + dispDataDir);
                sb.AppendLine("UserDataExists   : " + dataDirExists);
                // With a null UserDataDir, Path.Combine throws here and the outer catch ends the
                // game section.
                var trayDir = Path.Combine(dataDir, "Tray");
                // The displayed tray path is built from the masked data path, so the user name
                // stays hidden.
                var trayDirDisp = Path.Combine(dispDataDir, "Tray");
                // When the data folder is absent, the tray folder lookup is skipped.
                var trayDirExists = dataDirExists && Directory.Exists(trayDir);
                sb.AppendLine();
                sb.AppendLine("Checking Tray folder...");
                sb.AppendLine("TrayDir          : " + trayDirDisp);
                sb.AppendLine("TrayDirExists    : " + trayDirExists.ToString());
                if (trayDirExists) {
                    // Counts only .trayitem files at the top level of the tray folder.
                    var count = Directory.EnumerateFiles(trayDir, "*.trayitem").Count();
                    sb.AppendLine("TrayItemCount    : " + count.ToString());
                }
                sb.AppendLine();
                sb.AppendLine("Checking Mods folder...");
                try {
                    var modsDir = GameInstallation.UserDataModsDir;
                    var modsDirDisp = MaskUserName(modsDir);
                    var modsDirExists = Directory.Exists(modsDir);
                    sb.AppendLine("ModsDir          : " + modsDirDisp);
                    sb.AppendLine("ModsDirExists    : " + modsDirExists);
                    // Checked even when the folder is absent; File.Exists then reports False.
                    sb.AppendLine("ResCfgExists     : " + File.Exists(Path.Combine(modsDir, "Resource.cfg")));
                    if (modsDirExists) {
                        // Unlike the tray count, this search covers every subfolder.
                        var count = Directory.EnumerateFiles(modsDir, "*.package", SearchOption.AllDirectories).Count();
                        sb.AppendLine("ModsFileCount    : " + count);
                    }
                } catch {
                    sb.AppendLine(">>>> [Error]");
                }
                sb.AppendLine();
                sb.AppendLine("Available Localizations...");
                try {
                    // Lists the locale codes found in string-table file names. For a name such as
                    // Strings_ABC_DE, Substring(8, 6) skips the 8-character "Strings_" prefix and
                    // prints "ABC_DE". A missing folder prints nothing under the heading.
                    var dataClientDir = Path.Combine(GameInstallation.InstallDir, "Data", "Client");
                    if (Directory.Exists(dataClientDir)) {
                        var files = Directory.EnumerateFiles(dataClientDir, "Strings_???_??.package");
                        var count = 0;
                        foreach (var file in files) {
                            var name = Path.GetFileNameWithoutExtension(file);
                            sb.AppendLine(name.Substring(8, 6));
                            count++;
                        }
                        // <NONE> is written only when the folder exists but no file matches.
                        if (count == 0) {
                            sb.AppendLine("<NONE>");
                        }
                    }
                } catch {
                    sb.AppendLine(">>>> [Error]");
                }
                sb.AppendLine();
                sb.AppendLine("Checking Game files...");
                try {
                    var dataClientDir = Path.Combine(GameInstallation.InstallDir, "Data", "Client");
                    if (Directory.Exists(dataClientDir)) {
                        // Prints "Ok!" only when one of the two conditions holds. Otherwise
                        // nothing follows the heading.
                        if (Directory.EnumerateFiles(dataClientDir, "Client*Build?.package").Count() > 8 //Standard base game client cache
                            || File.Exists(Path.Combine(dataClientDir, "CASDemoDeltaBuild.package"))) //CAS demo
                        {
                            sb.AppendLine("Ok!");
                        }
                    }
                } catch {
                    sb.AppendLine(">>>> [Error]");
                }
                #endregion
            } catch (Exception) {
                sb.AppendLine(">>>> [Error] Oops! Something went wrong while reading the game information.");
            }
            sb.AppendLine().AppendLine();
            sb.AppendLine("Done!");
            this.richTextBox1.Text = sb.ToString();
            // Puts the caret at the start, so the report opens at the top with nothing selected.
            this.richTextBox1.Select(0, 0);
        }

        /// <summary>
        /// Appends one line naming the installed .NET Framework 4.x version from the setup key
        /// under the given view. It tries the v4 key, then v4.0, and within it the Full subkey,
        /// then Client. The version is reported only when that subkey's Install value is "1";
        /// otherwise the not-installed line is written.
        /// </summary>
        private void ReadNETData(StringBuilder sb, RegistryKey localMachine)
        {
            /*
			Known .NET 4 version numbers (from newest to oldest)
			4.7.2		461808
			4.7.1		461308
			4.7.0		460798
			4.6.2		394802
			4.6.1		394254
			4.6			393295
			4.5.2		379893
			4.5.1		378675
			4.5			378389			
			*/
            try {
                RegistryKey ndpKey;
                using (ndpKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4")) {
                    if (ndpKey == null) {
                        ndpKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4.0");
                    }
                    if (ndpKey != null) {
                        RegistryKey fullKey;
                        using (fullKey = ndpKey.OpenSubKey("Full")) {
                            if (fullKey == null) {
                                fullKey = ndpKey.OpenSubKey("Client");
                            }
                            // The "0" default makes a missing Install value read as not installed.
                            if (fullKey != null && fullKey.GetValue("Install", "0").ToString() == "1") {
                                var releaseValue = 0;
                                try {
                                    // Release is read back as an int. A missing value gives 0, and
                                    // a value of another type makes the cast throw, which also
                                    // leaves 0; 0 maps to "4.0".
                                    releaseValue = (int) fullKey.GetValue("Release", 0);
                                } catch {}
                                // Maps Release to the highest known version at or below it, using
                                // the table above. Examples: 461814 is above 461808 and gives
                                // "4.7.2 or later"; 394802 gives "4.6.2"; 390000 is at least
                                // 379893 and gives "4.5.2"; 0 gives "4.0".
                                var version = releaseValue >= 460798
                                    ? releaseValue > 461808
                                        ? "4.7.2 or later"
                                        : releaseValue >= 461808
                                            ? "4.7.2"
                                            : releaseValue >= 461308
                                                ? "4.7.1"
                                                : releaseValue >= 460798
                                                    ? "4.7"
                                                    : "4.7 or later"
                                    : releaseValue >= 393295
                                        ? releaseValue > 394802
                                            ? "4.6.2 or later"
                                            : releaseValue >= 394802
                                                ? "4.6.2"
                                                : releaseValue >= 394254
                                                    ? "4.6.1"
                                                    : releaseValue >= 393295
                                                        ? "4.6"
                                                        : "4.6 or later"
                                        : releaseValue >= 378389
                                            ? releaseValue >= 379893
                                                ? "4.5.2"
                                                : releaseValue >= 378675
                                                    ? "4.5.1"
                                                    : releaseValue >= 378389
                                                        ? "4.5"
                                                        : "4.5 or later"
                                            : "4.0";
                                sb.AppendLine(".NET Framework Version: " + version);
                                sb.AppendLine();
                                // Returning here skips the not-installed line below.
                                return;
                            }
                        }
                    }
                    sb.AppendLine(".NET Framework not installed or read error!");
                    sb.AppendLine();
                }
            } catch {
                sb.AppendLine(">>>> [Error] Problem reading .NET Framework information.");
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Lists each subkey of keyName under one HKLM view whose name starts with the game prefix.
        /// For each it writes every value as "name = value", then warns about a missing Locale, a
        /// missing or nonexistent Install Dir, and a Product GUID with no Uninstall entry. An error
        /// inside one subkey is written, and the loop moves on to the next subkey.
        /// </summary>
        private void ReadMaxisData(StringBuilder sb, RegistryKey localMachine, string keyName)
        {
            try {
                using (var maxisKey = localMachine.OpenSubKey(keyName)) {
                    if (maxisKey != null) {
                        var count = 0;
                        foreach (var subKeyName in maxisKey.GetSubKeyNames()) {
                            try {
                                // The prefix test ignores case. Other subkeys are skipped and not
                                // counted.
                                if (!subKeyName.StartsWith("The Sims 4", StringComparison.OrdinalIgnoreCase)) {
                                    continue;
                                }
                                count++;
                                sb.AppendLine("[\\" + subKeyName + "]");
                                using (var gameKey = maxisKey.OpenSubKey(subKeyName)) {
                                    string locale = null, installDir = null, productGuid = null;
                                    foreach (var valueName in gameKey.GetValueNames()) {
                                        // Pads value names to 12 columns so the '=' signs line up.
                                        // Math.Max gives names of 12 or more characters no padding
                                        // instead of a negative count.
                                        sb.AppendLine($" {valueName + new string(' ', Math.Max(0, 12 - valueName.Length))} = {gameKey.GetValue(valueName)}");
                                        // Keeps only the first value matching each name, ignoring
                                        // case. A non-string value leaves the field null, which is
                                        // then reported as not found.
                                        if (locale == null && "Locale".Equals(valueName, StringComparison.InvariantCultureIgnoreCase)) {
                                            locale = gameKey.GetValue(valueName) as string;
                                        } else if (installDir == null && "Install Dir".Equals(valueName, StringComparison.InvariantCultureIgnoreCase)) {
                                            installDir = gameKey.GetValue(valueName) as string;
                                        } else if (productGuid == null && "Product GUID".Equals(valueName, StringComparison.InvariantCultureIgnoreCase)) {
                                            productGuid = gameKey.GetValue(valueName) as string;
                                        }
                                    }
                                    if (string.IsNullOrWhiteSpace(locale)) {
                                        sb.AppendLine(">>>> [Warning] 'Locale' not found !");
                                    }
                                    if (!string.IsNullOrWhiteSpace(installDir)) {
                                        if (!Directory.Exists(installDir)) {
                                            sb.AppendLine(">>>> [Warning] Directory not found! '" + MaskUserName(installDir) + "'");
                                        }
                                    } else {
                                        sb.AppendLine(">>>> [Warning] 'Install Dir' not found !");
                                    }
                                    if (!string.IsNullOrWhiteSpace(productGuid)) {
                                        RegistryKey uninstKey;
                                        using (uninstKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + productGuid)) {
                                            // Retries under WOW6432Node only when this key object
                                            // was opened with the explicit 64-bit view on a 64-bit
                                            // OS.
                                            if (uninstKey == null && Environment.Is64BitOperatingSystem && localMachine.View == RegistryView.Registry64) {
                                                uninstKey = localMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + productGuid);
                                            }
                                            if (uninstKey != null) {
                                                sb.AppendLine(" UninstallKey = " + uninstKey.Name.Replace("HKEY_LOCAL_MACHINE", "HKLM"));
                                            } else {
                                                sb.AppendLine(">>>> [Warning] Can't find uninstall key !");
                                            }
                                        }
                                    } else {
                                        sb.AppendLine(">>>> [Warning] 'Product GUID' not found !");
                                    }
                                }
                            } catch {
                                sb.AppendLine(">>>> [Error] Something goes wrong while reading registry");
                            }
                        }
                        // Reached when the key exists but none of its subkeys has the prefix.
                        if (count == 0) {
                            sb.AppendLine(">>>> [Warning] No key found!");
                        }
                    } else {
                        sb.AppendLine($">>>> [Error] key not found !");
                    }
                }
            } catch {
                sb.AppendLine(">>>> [Error] Something goes wrong while reading registry");
            }
        }
        
        /// <summary>
        /// Appends the saved settings as aligned "name = value" lines. nameof ties each printed
        /// name to its settings member.
        /// </summary>
        private void ReadSettingsData(StringBuilder sb)
        {
            try {
                var settings = GameSettings.Default;
                var names = new[] {
                    nameof(settings.AutoDetect),
                    nameof(settings.GameLocale),
                    nameof(settings.GamePath),
                    nameof(settings.GameDataPath),
                    nameof(settings.DocumentsPath),
                    nameof(settings.GameSavePath)
                };
                // maxLen ends as 13, the length of DocumentsPath, so every '=' sits in the same
                // column.
                var maxLen = 0;
                foreach (var name in names) {
                    if (name.Length > maxLen) {
                        maxLen = name.Length;
                    }
                }
                // AutoDetect is read as a bool defaulting to true. The other names are read as
                // strings.
                sb.Append(names[0].PadRight(maxLen))
                    .Append(" = ").Append(settings.GetValueOrDefault(names[0], true)).AppendLine();
                foreach (var name in names.Skip(1)) {
                    var value = settings.GetValueOrDefault<string>(name);
                    // Values whose names end in "Path" are masked; GameLocale is printed
                    // unchanged.
                    if (name.EndsWith("Path")) {
                        value = this.MaskUserName(value);
                    }
                    sb.Append(name.PadRight(maxLen))
                        .Append(" = ").Append(value).AppendLine();
                }
            } catch {}
        }

        /// <summary>
        /// Replaces the user name inside the profile folder part of a path with the same number of
        /// asterisks. Example: profile C:\Users\bob, user bob, path C:\Users\Bob\Docs. LastIndexOf
        /// finds "bob" at 9, the case-insensitive IndexOf finds the profile at 0, and the result is
        /// C:\Users\*** followed by \Docs. The result is rebuilt from the profile's own prefix, so
        /// any text before the match in path is dropped. Blank paths, and paths where either search
        /// fails, are returned unchanged.
        /// </summary>
        private string MaskUserName(string path)
        {
            if (!string.IsNullOrWhiteSpace(path)) {
                // Trailing separators are trimmed so the rest of the path keeps its own leading
                // separator.
                var userProfileDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).TrimEnd('/', '\\');
                var userName = Environment.UserName;
                var lastSep = userProfileDir.LastIndexOf(userName);
                if (lastSep != -1) {
                    var baseIndex = path.IndexOf(userProfileDir, StringComparison.InvariantCultureIgnoreCase);
                    if (baseIndex != -1) {
                        return userProfileDir.Substring(0, lastSep) + new string('*', userName.Length) + path.Substring(baseIndex + userProfileDir.Length);
                    }
                }
            }
            return path;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // RichTextBox text uses bare \n breaks; converting them gives CR LF line endings in
            // the copied text.
            Clipboard.SetText(this.richTextBox1.Text.Replace("\n", "\r\n"));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Suggests a fixed file name on the desktop; the user may choose another file or
            // folder.
            var sfd = new SaveFileDialog {
                FileName = "S4TI_GameInfo.txt",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                OverwritePrompt = true
            };
            if (sfd.ShowDialog(this) == DialogResult.OK) {
                try {
                    // Writes UTF-8 with the same CR LF conversion as Copy. A write exception shows
                    // a message, and nothing is saved.
                    File.WriteAllText(sfd.FileName, this.richTextBox1.Text.Replace("\n", "\r\n"), Encoding.UTF8);
                } catch {
                    MessageBox.Show(this, "GameInfo not saved!");
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container, so components stays null and only the
            // base disposal runs.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The texts set here are replaced by localized strings in the constructor. btnClose is
        /// also the CancelButton, so Escape clicks it and closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox1 = new RichTextBox();
            this.btnClose = new Button();
            this.btnCopy = new Button();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.DetectUrls = false;
            this.richTextBox1.Location = new Point(12, 12);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new Size(715, 486);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(331, 507);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Ok";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += this.btnClose_Click;
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCopy.Location = new Point(12, 507);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(75, 23);
            this.btnCopy.TabIndex = 2;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += this.btnCopy_Click;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSave.Location = new Point(93, 507);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += this.btnSave_Click;
            // 
            // AppReportsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(739, 542);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.richTextBox1);
            this.MinimumSize = new Size(550, 300);
            this.Name = "AppReportsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "App Reports";
            this.ResumeLayout(false);
        }
    }
}
