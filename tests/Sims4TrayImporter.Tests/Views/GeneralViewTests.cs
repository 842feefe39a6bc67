/*
 * Opens the sample's household, lot and damaged lot as tray items, hands each to the General view
 * through its SelectedItem property and reads the text of its private info label. The constructor
 * points the sample setup at a fresh temporary folder and Dispose deletes it, so each instance
 * works on its own copy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sims4.GameInfo;
using Sims4.UserData;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>The General tab's lines on the sample's household and lot.</summary>
    [Collection("Views")]
    public class GeneralViewTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format (32 hex digits, no dashes) gives each test instance its own
        /// folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-general-" + Guid.NewGuid().ToString("N"));

        public GeneralViewTests() => SampleSetup.Use(root);

        public void Dispose()
        {
            // A failed delete is swallowed so a locked file can't fail a test whose assertions
            // have already passed.
            try { Directory.Delete(root, true); } catch { }
        }

        /// <summary>
        /// The file name takes the type as given and the id as sixteen lowercase, zero-padded hex
        /// digits; type 00000001 with id 0x2A gives 0x00000001!0x000000000000002a.trayitem.
        /// </summary>
        string Info(Control view, string type, ulong id)
        {
            view.GetType().GetProperty("SelectedItem").SetValue(view, TrayItem.Open(Path.Combine(GameInstallation.UserDataTrayDir, $"0x{type}!0x{id:x16}.trayitem")));
            return ((Label)view.GetType().GetField("lbInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view)).Text;
        }

        [Fact]
        public void ShowsTheTypeByItsOwnNameAndTheLotsRoomsAndFloors()
        {
            // The control is found by name and created with non-public constructors allowed, which
            // is what the true argument means.
            var view = (Control)Activator.CreateInstance(Assembly.Load("Sims4TrayImporter").GetType("Sims4TrayImporter.Controls.GeneralViewAlt", true), true);
            using (view)
            {
                string household = Info(view, "00000001", SampleGame.Program.HouseholdId);
                Assert.StartsWith("GenView_TypeGenView_ValueSeparatorHousehold" + Environment.NewLine, household);
                Assert.DoesNotContain("GenView_Info", household);

                string lot = Info(view, "00000002", SampleGame.Program.LotId);
                Assert.StartsWith("GenView_TypeGenView_ValueSeparatorBlueprint" + Environment.NewLine, lot);
                // The info line comes last and lists the bedroom, bathroom and floor counts in
                // that order.
                Assert.EndsWith(Environment.NewLine + "GenView_InfoGenView_ValueSeparatorGenView_TipBedrooms 2, GenView_TipBathrooms 1, GenView_TipFloors 1", lot);

                // The damaged lot's counts are the repair's stand-ins: not shown.
                string damaged = Info(view, "00000002", SampleGame.Program.DamagedId);
                // Only the type line is checked here; the point is that no info line follows it.
                Assert.StartsWith("GenView_TypeGenView_ValueSeparatorBlueprint" + Environment.NewLine, damaged);
                Assert.DoesNotContain("GenView_Info", damaged);
            }
        }
    }
}
