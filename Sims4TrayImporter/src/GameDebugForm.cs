/*
 * Builds a plain-text diagnostic report about the app, the OS, the .NET Framework, the Sims 4
 * registry keys, the settings XML and the game and user folders, and shows it in a read-only box
 * that can be copied or saved. The report is assembled once, after the form is first shown.
 * ReadData appends each section to one StringBuilder and hands the registry and XML parts to
 * ReadNETData, ReadMaxisData and ReadXmlData. Several paths pass through HideUserName before being
 * written. Most sections catch their own exceptions and append a marker line, so one failure
 * doesn't stop the later sections.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using SeldaZa;
using SeldaZa.Utils;

namespace Sims4TrayImporter
{
    public partial class GameDebugForm : Form
    {
        /// <summary>
        /// Sets up the controls, a monospaced font and localized captions; nothing is read here,
        /// since the report is built in OnShown.
        /// </summary>
        public GameDebugForm()
        {
            InitializeComponent();

            // Consolas is used on newer systems and bold Courier New otherwise; both are
            // monospaced, so the padded "Name : value" columns line up. The size is the designer
            // font plus 0.75 pt.
            if (SeldaZaEnvironment.OSVersion.IsModernOS)
                richTextBox1.Font = new Font("Consolas", richTextBox1.Font.Size + 0.75f, FontStyle.Regular);
            else
                richTextBox1.Font = new Font("Courier New", richTextBox1.Font.Size + 0.75f, FontStyle.Bold);

            // Adds a context menu to the text box, with captions taken from one localized string
            // split on '|'.
            RTBContextMenuGenerator.GenerateSystem(richTextBox1, RTBContextMenuCommands.None, RTBContextMenuOptions.None, StringsLocale.RTB_menu.Split('|'));
            btnSave.Text = StringsLocale.Dlg_BtnSave;
            btnCopy.Text = StringsLocale.Copy;
            btnClose.Text = StringsLocale.DlgAbout_btnOk;

            // Borrows the icon of the first open form; this is skipped when no form is open.
            if (Application.OpenForms.Count > 0) this.Icon = Application.OpenForms[0].Icon;
        }

        /// <summary>
        /// Runs the report once the window is displayed, so the empty form appears first. The scan
        /// runs on the UI thread, so the form doesn't respond until ReadData returns.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ReadData();
        }

        /// <summary>
        /// Builds the whole report in a fixed order: app, OS, registry (.NET, missing assemblies,
        /// Maxis keys in each view), the settings XML, then the installation and user folders. The
        /// text box is filled only at the end.
        /// </summary>
        private void ReadData()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Begin Reading").AppendLine().AppendLine();
            sb.AppendLine("App infos...").AppendLine("------------------------------").AppendLine();

            sb.Append("Version  : ").Append(AppInfo.FullVersion).AppendLine();

            sb.AppendLine().AppendLine();
            sb.AppendLine("OS infos...").AppendLine("------------------------------").AppendLine();
            sb.Append("OSName   : ").Append(SeldaZaEnvironment.OSVersion.GetOSName() ?? StringsLocale.unknown).AppendLine();
            sb.Append("OSVersion: ").Append(Environment.OSVersion.Version).AppendLine();
            sb.Append("OSType   : ").Append(SeldaZaEnvironment.Is64BitOperatingSystem ? "64" : "32").Append("-bit").AppendLine();
            sb.Append("Process  : ").Append(Environment.Is64BitProcess ? "64" : "32").Append("-bit").AppendLine();
            sb.AppendLine().AppendLine();

            // rk32 and rk64 are HKLM opened in the 32-bit and 64-bit registry views. A 64-bit
            // process gets the 64-bit view from Registry.LocalMachine and must open the 32-bit
            // view explicitly; a 32-bit process is the reverse.
            RegistryKey rk32, rk64;

            if (Environment.Is64BitProcess)
            {
                rk32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                rk64 = Registry.LocalMachine;
            }
            else
            {
                rk32 = Registry.LocalMachine;
                // A 32-bit OS has no 64-bit view, so rk64 stays null; the using statement accepts
                // null, and the 64-bit Maxis listing is skipped.
                rk64 = Environment.Is64BitOperatingSystem ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64) : null;
            }

            using (rk32)
            using (rk64)
            {
                sb.AppendLine("Opening Registry...").AppendLine("------------------------------").AppendLine();
                sb.AppendLine("Reading .NET Framework version...");
                // Only the 32-bit view is searched for the .NET Framework keys.
                ReadNETData(sb, rk32);

                // Each listed assembly is looked for next to the executable, and only missing ones
                // produce a line, so a complete install adds nothing here.
                if (!File.Exists(Path.Combine(Application.StartupPath, "Sims4.GameInfos.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'Sims4.GameInfos.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "Sims4.Package.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'Sims4.Package.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "Sims4.PackageHelper.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'Sims4.PackageHelper.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "Sims4.Resources.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'Sims4.Resources.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "Sims4.UserData.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'Sims4.UserData.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "SeldaZa.Common.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'SeldaZa.Common.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "SeldaZa.Import.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'SeldaZa.Import.dll'");
                if (!File.Exists(Path.Combine(Application.StartupPath, "ProtoBuffer.dll"))) sb.AppendLine(">>>> [Error] Missing assembly 'ProtoBuffer.dll'");

                sb.AppendLine();
                sb.AppendLine("Opening Registry...").AppendLine("------------------------------").AppendLine();
                // The same Maxis key is listed once for each available view, so entries written to
                // either view show up, each preceded by a note naming its node.
                sb.AppendLine("Listing keys for 'HKLM\\SOFTWARE\\Maxis':"); if (rk32 != null) { sb.AppendLine("// note: 32-bit node"); ReadMaxisData(sb, rk32, @"SOFTWARE\Maxis"); }
                if (rk64 != null) { sb.AppendLine("// note: 64-bit node"); ReadMaxisData(sb, rk64, @"SOFTWARE\Maxis"); }
            }

            sb.AppendLine().AppendLine();
            sb.AppendLine("Reading 'Sims4.GameInfos.Settings.xml'...").AppendLine("------------------------------").AppendLine();
            ReadXmlData(sb);

            sb.AppendLine().AppendLine();
            sb.AppendLine("Reading Game infos...").AppendLine("------------------------------").AppendLine();
            sb.AppendLine("[The Sims 4 Installation]");

            // An exception not caught by an inner try, for example from GameInstallation or
            // HideUserName, ends this whole section with a single error line; the "Done!" footer
            // is still appended.
            try
            {
                sb.AppendLine("Name            : " + Sims4.GameInfo.GameInstallation.Name);
                sb.AppendLine("Version         : " + Sims4.GameInfo.GameInstallation.Version);
                sb.AppendLine("DisplayName     : " + Sims4.GameInfo.GameInstallation.DisplayName);
                sb.AppendLine("Locale          : " + Sims4.GameInfo.GameInstallation.Locale);
                sb.AppendLine("InstallDir      : " + Sims4.GameInfo.GameInstallation.InstallDir);
                sb.AppendLine("IsInstalled     : " + Sims4.GameInfo.GameInstallation.IsInstalled.ToString());
                sb.AppendLine("IsLoadedFromXml : " + Sims4.GameInfo.GameInstallation.XmlSettings.IsLoaded.ToString());
                sb.AppendLine();
                sb.AppendLine("ExePath         : " + HideUserName(Sims4.GameInfo.GameInstallation.ExePath));
                // ExeExists is False for an empty or whitespace path, without touching the file
                // system.
                sb.AppendLine("ExeExists       : " + (!string.IsNullOrWhiteSpace(Sims4.GameInfo.GameInstallation.ExePath) && File.Exists(Sims4.GameInfo.GameInstallation.ExePath)).ToString());

                // The 64-bit executable is expected beside ExePath under the fixed name
                // TS4_x64.exe. With no ExePath the path stays empty and its check reports False.
                string exePath64 = !string.IsNullOrWhiteSpace(Sims4.GameInfo.GameInstallation.ExePath) ? Path.Combine(Path.GetDirectoryName(Sims4.GameInfo.GameInstallation.ExePath), "TS4_x64.exe") : "";

                sb.AppendLine("ExePath (x64)   : " + HideUserName(exePath64));
                sb.AppendLine("ExeExists (x64) : " + (!string.IsNullOrWhiteSpace(exePath64) && File.Exists(exePath64)).ToString());
                sb.AppendLine();

                // Personal is the user's Documents folder. GetFolderPath returns an empty string
                // when it can't resolve it, and that triggers the registry fallback below.
                string mydocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                sb.AppendLine("MyDocuments     : " + HideUserName(mydocs));
                sb.AppendLine("MyDocsExists    : " + (!string.IsNullOrWhiteSpace(mydocs) && Directory.Exists(mydocs)).ToString());

                if (mydocs == "")
                {
                    sb.AppendLine(">>>> [Note] Reading 'MyDocs' path from registry!");

                    // The Personal value under Shell Folders holds the Documents path; here it is
                    // only reported and isn't used by the later checks.
                    const string key = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\";

                    using (var rk = Registry.CurrentUser.OpenSubKey(key))
                    {
                        if (rk != null)
                        {
                            mydocs = rk.GetValue("Personal", "") as string;
                            if (!string.IsNullOrWhiteSpace(mydocs))
                            {
                                sb.AppendLine("reMyDocuments   : " + HideUserName(mydocs));
                                sb.AppendLine("reMyDocsExists  : " + (!string.IsNullOrWhiteSpace(mydocs) && Directory.Exists(mydocs)).ToString());
                            }
                        }
                    }
                }

                // The raw UserDataDir is kept for the file system checks, while the masked copy in
                // userdata is used only for printing.
                string userdata = Sims4.GameInfo.GameInstallation.UserDataDir;
                userdata = HideUserName(userdata);

                // The ?? "" makes a null UserDataDir give false, and that false stops the Tray
                // check below before Path.Combine is reached with null.
                bool bUserDataDir = Directory.Exists(Sims4.GameInfo.GameInstallation.UserDataDir ?? "");

                sb.AppendLine("UserData        : " + userdata);
                sb.AppendLine("UserDataExists  : " + Directory.Exists(Sims4.GameInfo.GameInstallation.UserDataDir).ToString());

                bool bTrayDir = bUserDataDir && Directory.Exists(Path.Combine(Sims4.GameInfo.GameInstallation.UserDataDir, "Tray"));

                sb.AppendLine();
                sb.AppendLine("Checking Tray folder...");
                sb.AppendLine("TrayDir         : " + Path.Combine(userdata, "Tray"));
                sb.AppendLine("TrayDirExists   : " + bTrayDir.ToString());

                if (bTrayDir)
                {
                    // Counts only the .trayitem files directly inside Tray; subfolders are not
                    // searched.
                    int items = Directory.EnumerateFiles(Path.Combine(Sims4.GameInfo.GameInstallation.UserDataDir, "Tray"), "*.trayitem").Count();
                    sb.AppendLine("LibraryCount    : " + items);
                }

                sb.AppendLine();
                sb.AppendLine("Checking Mods folder...");

                // This has its own try, so a null UserDataDir or an access error while walking
                // Mods prints an error marker and the game-file check still runs.
                try
                {
                    string userdatamods = Path.Combine(Sims4.GameInfo.GameInstallation.UserDataDir, "Mods");

                    // When Mods is missing, nothing is printed for it, not even a not-found line.
                    if (Directory.Exists(userdatamods))
                    {
                        sb.AppendLine("ModsDir         : " + Path.Combine(userdata, "Mods"));
                        sb.AppendLine("ModsDirExists   : " + Directory.Exists(userdatamods).ToString());
                        sb.AppendLine("ResCfgExists    : " + File.Exists(Path.Combine(userdatamods, "Resource.cfg")).ToString());

                        // Counts the .package files in Mods and all its subfolders; an unreadable
                        // subfolder throws, and the catch below reports it.
                        int pkgItems = Directory.EnumerateFiles(userdatamods, "*.package", SearchOption.AllDirectories).Count();
                        sb.AppendLine("ModsCount       : " + pkgItems);
                    }
                }
                catch
                {
                    sb.AppendLine(">>>> [Error]");
                }

                sb.AppendLine();
                sb.AppendLine("Checking Game files...");

                try
                {
                    string data_client = Path.Combine(Sims4.GameInfo.GameInstallation.InstallDir, "Data", "Client");

                    // "Ok!" needs the folder to exist and more than 8 files to match
                    // Client*Build?.package, where ? matches exactly one character. With 8 or
                    // fewer, nothing is printed.
                    if (Directory.Exists(data_client) && Directory.EnumerateFiles(data_client, "Client*Build?.package").Count() > 8)
                    {
                        sb.AppendLine("Ok!");
                    }
                }
                catch
                {
                    sb.AppendLine(">>>> [Error]");
                }
            }
            catch
            {
                sb.AppendLine(">>>> [Error] Something goes wrong while detecting your game installation");
            }

            sb.AppendLine().AppendLine();
            sb.AppendLine("Done!");

            richTextBox1.Text = sb.ToString();
            // Moves the caret to the start so the box opens at the top of the report.
            richTextBox1.Select(0, 0);
        }

        /// <summary>
        /// Reads the .NET Framework 4.x registration from the given HKLM view and appends one line:
        /// a version name derived from the Release value, a not-installed line, or an error line.
        /// </summary>
        private void ReadNETData(StringBuilder sb, RegistryKey localMachine)
        {
            try
            {
                // Tries v4 and then v4.0, and inside it Full before Client; the first key that
                // exists is used.
                using (RegistryKey ndpKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4") ?? localMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4.0"))
                {
                    if (ndpKey != null)
                    {
                        using (RegistryKey subkey = ndpKey.OpenSubKey(@"Full") ?? ndpKey.OpenSubKey(@"Client"))
                        {
                            // Install must read "1". A missing value defaults to "0" and falls
                            // through to the not-installed line.
                            if (subkey != null && subkey.GetValue("Install", "0").ToString() == "1")
                            {
                                int releaseKey;

                                // A missing or non-integer Release value makes releaseKey 0, which
                                // reports "4.0".
                                try { releaseKey = (int)subkey.GetValue("Release", 0); } catch { releaseKey = 0; }

                                string NETVersion;

                                // Thresholds are checked from the top down. For example, 394802 is
                                // not above 394806 but is above 379893 and at least 394802, giving
                                // "4.6.2"; 378675 falls in the third range and is at least 378675,
                                // giving "4.5.1".
                                if (releaseKey > 394806)
                                    NETVersion = releaseKey > 460805 ? "4.7 or later" : (releaseKey >= 460798 ? "4.7" : "4.7 or later");
                                else if (releaseKey > 379893)
                                    NETVersion =
                                        releaseKey >= 394802 ? "4.6.2" :
                                        (releaseKey >= 394254 ? "4.6.1" :
                                        (releaseKey >= 393295 ? "4.6" : "4.6 or later"));
                                else if (releaseKey >= 378389)
                                    NETVersion =
                                        releaseKey >= 379893 ? "4.5.2" :
                                        (releaseKey >= 378675 ? "4.5.1" : "4.5");
                                else
                                    NETVersion = "4.0";

                                sb.AppendLine(".NET Framework Version: " + NETVersion).AppendLine();
                                // Returns early so that the not-installed line below is written
                                // only when no usable subkey matched.
                                return;
                            }
                        }
                    }
                    sb.AppendLine(".NET Framework not installed or read error!").AppendLine();
                }
            }
            catch { sb.AppendLine(">>>> [Error] Problem reading .NET Framework information.").AppendLine(); }
        }

        /// <summary>
        /// Lists each subkey of keyName whose name starts with "The Sims 4", ignoring case, and
        /// dumps all its values. It warns when Locale, Install Dir or Product GUID is missing, when
        /// the install directory doesn't exist, and when no uninstall key is found.
        /// </summary>
        private void ReadMaxisData(StringBuilder sb, RegistryKey localMachine, string keyName)
        {
            try
            {
                using (RegistryKey key = localMachine.OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        int nCount = 0;

                        foreach (string subKeyName in key.GetSubKeyNames())
                        {
                            // The try is per subkey, so one unreadable entry adds an error line
                            // and the loop moves on to the next subkey.
                            try
                            {
                                if (!subKeyName.StartsWith("The Sims 4", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                nCount++;
                                sb.AppendLine(@"[\" + subKeyName + @"]");

                                using (RegistryKey subkey = key.OpenSubKey(subKeyName))
                                {
                                    string Locale = null;
                                    string InstallDir = null;
                                    string ProductGUID = null;

                                    foreach (string subKeyValueName in subkey.GetValueNames())
                                    {
                                        // Value names are padded to 12 characters to align the "="
                                        // column; longer names get no padding.
                                        sb.AppendLine(string.Format(" {0} = {1}", subKeyValueName + new string(' ', Math.Max(0, 12 - subKeyValueName.Length)), subkey.GetValue(subKeyValueName)));

                                        // Names are matched ignoring case, and only the first
                                        // match of each is kept. A non-string value leaves the
                                        // field null, which produces the missing warning.
                                        if (Locale == null && "Locale".Equals(subKeyValueName, StringComparison.InvariantCultureIgnoreCase)) Locale = subkey.GetValue(subKeyValueName) as string;
                                        if (InstallDir == null && "Install Dir".Equals(subKeyValueName, StringComparison.InvariantCultureIgnoreCase)) InstallDir = subkey.GetValue(subKeyValueName) as string;
                                        if (ProductGUID == null && "Product GUID".Equals(subKeyValueName, StringComparison.InvariantCultureIgnoreCase)) ProductGUID = subkey.GetValue(subKeyValueName) as string;
                                    }

                                    if (string.IsNullOrWhiteSpace(Locale))
                                    {
                                        sb.AppendLine(">>>> [Warning] 'Locale' not found !");
                                    }

                                    if (!string.IsNullOrWhiteSpace(InstallDir))
                                    {
                                        if (!Directory.Exists(InstallDir))
                                        {
                                            sb.AppendLine(">>>> [Warning] Directory not found! '" + InstallDir + "'");
                                        }
                                    }
                                    else
                                    {
                                        sb.AppendLine(">>>> [Warning] 'Install Dir' not found !");
                                    }

                                    // The Product GUID names a subkey of Uninstall in the same
                                    // view. If one is found, its full path is printed with
                                    // HKEY_LOCAL_MACHINE shortened to HKLM.
                                    if (!string.IsNullOrWhiteSpace(ProductGUID))
                                    {
                                        RegistryKey localKey;

                                        using (localKey = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductGUID))
                                        {
                                            // View is Registry64 only for a key opened through
                                            // OpenBaseKey with that view. So this WOW6432Node
                                            // retry happens when a 32-bit process on a 64-bit OS
                                            // searches the 64-bit node.
                                            if (localKey == null && Environment.Is64BitOperatingSystem && localMachine.View == RegistryView.Registry64)
                                            {
                                                localKey = localMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductGUID);
                                            }

                                            if (localKey != null)
                                            {
                                                sb.AppendLine(@" UninstallKey = " + localKey.Name.Replace(@"HKEY_LOCAL_MACHINE", @"HKLM"));
                                            }
                                            else
                                            {
                                                sb.AppendLine(">>>> [Warning] Can't find uninstall key !");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sb.AppendLine(">>>> [Warning] 'Product GUID' not found !");
                                    }
                                }
                            }
                            catch { sb.AppendLine(">>>> [Error] Something goes wrong while reading registry"); }
                        }
                        // This warning is also printed when the key exists but none of its subkeys
                        // start with "The Sims 4".
                        if (nCount == 0)
                        {
                            sb.AppendLine(">>>> [Warning] No key found!");
                        }
                    }
                    else
                    {
                        sb.AppendLine(">>>> [Error] key not found !");
                    }
                }
            }
            catch { sb.AppendLine(">>>> [Error] Something goes wrong while reading registry"); }
        }

        /// <summary>
        /// Loads the settings XML and prints each GameInstallation element as a bracketed name
        /// followed by its child elements. Any exception, including malformed XML, is swallowed and
        /// leaves whatever was already written.
        /// </summary>
        private void ReadXmlData(StringBuilder sb)
        {
            try
            {
                string filename = Sims4.GameInfo.GameInstallation.XmlSettings.GetFile();

                if (File.Exists(filename))
                {
                    sb.AppendLine("Source: " + HideUserName(filename));

                    XElement xmlRRoot = XElement.Load(filename);

                    foreach (XElement xInstallationGroup in xmlRRoot.Elements("GameInstallation"))
                    {
                        // The header line is skipped only when the returned name is empty or
                        // whitespace.
                        string name = xInstallationGroup.GetElementValue("Name", "UNDEFINED");

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            sb.AppendLine("[" + name + "]");
                        }

                        foreach (XElement node in xInstallationGroup.Elements())
                        {
                            // The Name child is already shown in the header, so it is skipped; the
                            // other children are padded to 11 characters before " = ".
                            if (!"Name".Equals(node.Name.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                sb.AppendLine(" " + node.Name + new string(' ', Math.Max(0, 11 - node.Name.ToString().Length)) + " = " + node.Value);
                            }
                        }
                    }
                }
                else sb.AppendLine("File not found!");
            }
            catch { }
        }

        /// <summary>
        /// Replaces the current user name in a path under the user profile with asterisks of the
        /// same length. For example, with profile C:\Users\player and path
        /// C:\Users\player\Documents, uidx is 9 and pidx is 0, giving C:\Users\******\Documents.
        /// The prefix is rebuilt from the profile, so any text before it in path is dropped; paths
        /// outside the profile come back unchanged.
        /// </summary>
        private string HideUserName(string path)
        {
            string drive = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).TrimEnd('/', '\\');
            string user = Environment.UserName;

            string newPath = path;
            // This match is case-sensitive: the user name must appear in the profile path exactly
            // as UserName returns it, or nothing is masked.
            int uidx = drive.LastIndexOf(user);

            if (uidx != -1)
            {
                // The profile is matched in path ignoring case. path must not be null here,
                // because IndexOf is called on it.
                int pidx = path.IndexOf(drive, StringComparison.InvariantCultureIgnoreCase);

                if (pidx != -1)
                {
                    newPath = drive.Substring(0, uidx) + new string('*', user.Length) + path.Substring(pidx + drive.Length);
                }
            }

            return newPath;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // The text box holds line breaks as "\n"; they are widened to "\r\n" so pasted text
            // keeps its lines in Windows editors.
            Clipboard.SetText(richTextBox1.Text.Replace("\n", "\r\n"));
        }

        /// <summary>
        /// Offers to save the report as UTF-8 text, starting on the Desktop, with the same "\r\n"
        /// line endings as Copy. A write failure shows a message instead of throwing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.FileName = "S4TI_GameInfo.txt";
            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            sfd.OverwritePrompt = true;

            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    File.WriteAllText(sfd.FileName, richTextBox1.Text.Replace("\n", "\r\n"), Encoding.UTF8);
                }
                catch
                {
                    MessageBox.Show(this, "GameInfo not saved!");
                }
            }
        }
    }
}
