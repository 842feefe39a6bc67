/*
 * Drives the application's start-up code by reflection. It covers command-line parsing and the
 * SafeMode setting, the reset of settings and cached files, the user-name dialog, the crash check
 * after an unfinished start, and saving and restoring window placement. Call finds a static method
 * by name and argument types and invokes it. The dialogs are answered by a WinForms timer that
 * finds and clicks the right control while the modal loop runs. The constructor and Dispose clear
 * SafeMode, so each test starts and ends with it off.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// Program start (internal types of the app, reached by name): command line, crash check and
    /// window placement.
    /// </summary>
    [Collection("Views")]
    public class StartTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// A method matches when its parameter count equals args.Length and each argument is an
        /// instance of the parameter type at its position. A null argument never matches, because
        /// IsInstanceOfType(null) is false. The first match is invoked with no target, so only
        /// static methods work.
        /// </summary>
        static object Call(string type, string method, params object[] args)
        {
            try
            {
                return Array.Find(App.GetType(type, true).GetMethods(Any), m => m.Name == method && m.GetParameters().Length == args.Length
                    && Array.TrueForAll(m.GetParameters(), p => p.ParameterType.IsInstanceOfType(args[p.Position]))).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets assertions and test output see the exception
                // the app raised rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Fetches AppSettings.Default and then its Properties value. SafeMode reads and writes one
        /// entry of that value through its Item indexer.
        /// </summary>
        static object AppSettingsProperties => App.GetType("Sims4TrayImporter.AppSettings").GetProperty("Default", Any).GetValue(null).GetType().GetProperty("Properties").GetValue(App.GetType("Sims4TrayImporter.AppSettings").GetProperty("Default", Any).GetValue(null));

        static bool SafeMode
        {
            get => (bool)AppSettingsProperties.GetType().GetProperty("Item").GetValue(AppSettingsProperties, new object[] { "SafeMode" });
            set => AppSettingsProperties.GetType().GetProperty("Item").SetValue(AppSettingsProperties, value, new object[] { "SafeMode" });
        }

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so SafeMode is
        /// false both before and after every test.
        /// </summary>
        public StartTests()
        {
            SafeMode = false;
        }

        public void Dispose()
        {
            SafeMode = false;
        }

        /// <summary>
        /// The string array is wrapped in an object array so that it arrives as the single args
        /// parameter. Passed alone, it would become Call's params array and spread into separate
        /// arguments.
        /// </summary>
        static bool Parse(params string[] args) => (bool)Call("Sims4TrayImporter.Program", "ParseCommandLines", new object[] { args });

        [Fact]
        public void SafeModeOptionIsReadInAnyCaseAndStartGoesOn()
        {
            Assert.True(Parse("/SAFEMODE"));
            Assert.True(SafeMode);
            SafeMode = false;
            Assert.True(Parse("-other"));
            Assert.False(SafeMode);
        }

        [Fact]
        public void ResetPutsSettingsBackAndRemovesCachedFilesThenSafeModeStillCounts()
        {
            var settings = App.GetType("Sims4TrayImporter.Properties.Settings").GetProperty("Default", Any).GetValue(null) as System.Configuration.ApplicationSettingsBase;
            var dataDir = (string)Type.GetType("SeldaZa.Windows.Forms.ApplicationHelper, SeldaZa").GetProperty("CommonAppDataPath").GetValue(null);
            var log = Path.Combine(dataDir, "installContent_log.txt");
            File.WriteAllText(log, "x");
            settings["Language"] = "xx-test";
            settings.Save();

            // Both options go in one call. The checks below expect the reset to restore Language
            // and delete the log, while the SafeMode set by the same call stays on.
            Assert.True(Parse("-reset", "-safeMode"));

            Assert.Equal("default", settings["Language"]);
            Assert.False(File.Exists(log));
            Assert.True(SafeMode);
        }

        [Fact]
        public void UserNameChosenInTheDialogIsSavedAndStartsTheFilter()
        {
            var settings = App.GetType("Sims4TrayImporter.Properties.Settings").GetProperty("Default", Any).GetValue(null) as System.Configuration.ApplicationSettingsBase;
            var dialog = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.UserNameDialog"));
            using (var timer = new Timer { Interval = 50 })
            {
                // The WinForms timer ticks on the UI thread inside ShowDialog's modal loop. It
                // stops itself before clicking, so the dialog is answered only once.
                timer.Tick += (s, e) =>
                {
                    var combo = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<FlowLayoutPanel>()).SelectMany(p => p.Controls.OfType<ComboBox>()).FirstOrDefault();
                    if (combo != null)
                    {
                        timer.Stop();
                        combo.Text = "SampleMaker";
                        combo.FindForm().AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                Assert.True((bool)dialog.GetType().GetMethod("ShowDialog").Invoke(dialog, new object[] { null }));
            }
            // Reload rereads the stored settings, so the assert sees what the dialog saved rather
            // than a value left in memory.
            settings.Reload();
            Assert.Equal("SampleMaker", settings["UserName"]);
            var options = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Controls.ContentFilterOptions"));
            Assert.Equal("SampleMaker", options.GetType().GetProperty("UserName").GetValue(options));
            settings["UserName"] = "";
            settings.Save();
        }

        [Fact]
        public void CrashCheckOffersSafeModeAfterAStartThatNeverEnded()
        {
            int gone;
            // Waiting for the exit leaves the id of a process that has already ended, which is
            // registered below like a start that never ended.
            using (var p = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false }))
            {
                p.WaitForExit();
                gone = p.Id;
            }
            Call("Sims4TrayImporter.AppMonitor", "Register", gone);
            Assert.False((bool)Call("Sims4TrayImporter.AppMonitor", "Check"));

            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var button = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.Find("SafeMode", true)).OfType<Button>().FirstOrDefault();
                    if (button != null)
                    {
                        timer.Stop();
                        button.PerformClick();
                    }
                };
                timer.Start();
                // CheckLastBoot shows a form with a button named SafeMode. Clicking it must make
                // the call return true and switch SafeMode on.
                Assert.True((bool)Call("Sims4TrayImporter.ProgramHelpers", "CheckLastBoot"));
            }
            Assert.True(SafeMode);
            // An int array is not an object array, unlike the string array in Parse, so params
            // wraps new[] { gone } as the one argument.
            Call("Sims4TrayImporter.AppMonitor", "Unregister", new[] { gone });
        }

        [Fact]
        public void WindowPlacementIsSavedAndRestored()
        {
            string saved;
            var bounds = new Rectangle(40, 30, 500, 400);
            using (var form = new Form { StartPosition = FormStartPosition.Manual, DesktopBounds = bounds })
            {
                form.Show();
                // Bounds are set again after Show, so the saved string holds the requested
                // rectangle whatever showing changed.
                form.DesktopBounds = bounds;
                saved = (string)Call("Sims4TrayImporter.FormStateHelper", "PositionToString", form);
            }
            // The saved string starts with the window state (0, Normal) and the bounds, then has a
            // further part after the second bar.
            Assert.StartsWith("0|40,30,500,400|", saved);

            using (var form = new Form())
            {
                Call("Sims4TrayImporter.FormStateHelper", "PositionFromString", saved, form);
                Assert.Equal(FormStartPosition.Manual, form.StartPosition);
                Assert.Equal(bounds, form.DesktopBounds);
            }

            using (var form = new Form())
            {
                // Another screen layout: only the window state comes back.
                Call("Sims4TrayImporter.FormStateHelper", "PositionFromString", "2|40,30,500,400|1,2,3,4", form);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.NotEqual(FormStartPosition.Manual, form.StartPosition);
            }
        }
    }
}
