/*
 * Drives the Find Package window end to end, checking what its TGI, string-table and binary
 * searches print and select. WithWindow builds the sample game and opens the window, then passes
 * the open MainForm to each test and closes it afterwards. Tests fill controls found by name,
 * press the search button through Search, and read the output box or the result tree. Private
 * handlers, HexBox members and the binary encoder are reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using ProtoBuffer;
using S4TI.FindPackage;
using Sims4.GameData;
using Sims4.GameData.IO;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// The Find Package window opened through GUIPlugin on the sample game, whose Mods folder also
    /// holds a tray item and whose Data/Client holds a resource with the text "needle" at offset 4.
    /// </summary>
    [Collection("GameInstallation")]
    public class FindPackageTests
    {
        [Fact]
        public void TgiSearchListsPackagesWithAndWithoutMask()
        {
            WithWindow(form =>
            {
                Assert.Equal("Find", form.Text);
                Assert.Equal("Go", Find<Button>(form, "btnSearch").Text);
                // A second ShowDialog call while the window is open returns DialogResult.None and,
                // as the next assert checks, still leaves a single MainForm.
                Assert.Equal(DialogResult.None, new GUIPlugin().ShowDialog(null, false, true));
                Assert.Single(Application.OpenForms.Cast<Form>(), f => f.Name == "MainForm");

                // With type, group and instance all set exactly, only one entry matches, in
                // mod.package, and its key is printed after a dash.
                SetKey(form, "0x12345678", "0x00000000", "0x0000000000000004");
                var text = Search(form);
                Assert.Matches(@"Found\s+: 1\b", text);
                Assert.Contains("mod.package]", text);
                Assert.Contains(" - 0x12345678:0x00000000:0x0000000000000004", text);

                // The group is dropped and the instance goes through the mask, which widens the
                // same type to four hits; the regex count below checks that each hit is a line
                // naming Build0.package or mod.package.
                Find<CheckBox>(form, "ckTGIGroup").Checked = false;
                Find<CheckBox>(form, "ckUseMask").Checked = true;
                Find<TextBox>(form, "tbTGIInstance").Text = "0x0000000000000000";
                Find<TextBox>(form, "tbTGIInstanceMask").Text = "0xfffffffffffffff0";
                text = Search(form);
                Assert.Matches(@"Found\s+: 4\b", text);
                Assert.Equal(4, Regex.Matches(text, @"Build0\.package\]|mod\.package\]").Count);

                // With only the type checked, the search matches the type written into
                // tray.package by WithWindow, and the output shows the name, item type and creator
                // stored in its TrayMetadata.
                Find<CheckBox>(form, "ckUseMask").Checked = false;
                Find<CheckBox>(form, "ckTGIInstance").Checked = false;
                Find<TextBox>(form, "tbTGIType").Text = "0x2a8a5e22";
                text = Search(form);
                Assert.Contains("tray.package]", text);
                Assert.Contains("(Goth, type: Household, creator: Maker)", text);
            });
        }

        [Fact]
        public void StringTableSearchByKeyAndByText()
        {
            WithWindow(form =>
            {
                // Key mode lists every entry under the key, here two texts, and leaves out the
                // entry under 0x6a110002.
                Find<RadioButton>(form, "ckSearchFromStbl").Checked = true;
                Find<RadioButton>(form, "ckStblKey").Checked = true;
                Find<TextBox>(form, "tbStblKey").Text = "0x6a110001";
                var text = Search(form);
                Assert.Contains("[0x6a110001]: Hello", text);
                Assert.Contains("[0x6a110001]: Hallo", text);
                Assert.DoesNotContain("Only English", text);

                // Text mode matches the lowercase "only" against "Only English", and the
                // 0x6a110001 entries no longer appear.
                Find<RadioButton>(form, "ckStblString").Checked = true;
                Find<TextBox>(form, "tbStblString").Text = "only";
                text = Search(form);
                Assert.Contains("[0x6a110002]: Only English", text);
                Assert.DoesNotContain("Hello", text);
            });
        }

        [Fact]
        public void BinarySearchFindsOffsetAndOpensItInTheHexBox()
        {
            WithWindow(form =>
            {
                Find<RadioButton>(form, "ckSearchBinary").Checked = true;
                Find<TextBox>(form, "tbBinaryValue").Text = "u'needle'";
                Search(form);
                var tree = Find<TreeView>(form, "treeViewAero1");
                // The tree nests root folders, then packages, then hits, so packages with child
                // nodes are the ones that contain a match.
                var hits = tree.Nodes.Cast<TreeNode>().SelectMany(r => r.Nodes.Cast<TreeNode>()).Where(p => p.Nodes.Count > 0).ToArray();
                var hit = Assert.Single(hits);
                Assert.Equal("ClientDeltaBuild1", hit.Text);
                // The match starts at offset 4 in the resource's "xxxxneedlexx", and its six bytes
                // give the selection length asserted below.
                Assert.Equal("0x0000BEEF:0x00000000:0x0000000000000006, offset: 0x0004 (4)", Assert.Single(hit.Nodes.Cast<TreeNode>()).Text);

                // Selecting a hit selects the match in hexBox1; Math.Min accepts either order of
                // start and end.
                tree.SelectedNode = hit.Nodes[0];
                var hexBox = Find<Control>(form, "hexBox1");
                Assert.Equal(4, Math.Min(Get(hexBox, "SelectionStart"), Get(hexBox, "SelectionEnd")));
                Assert.Equal(6, Get(hexBox, "SelectionLength"));
                hexBox.GetType().GetMethod("Copy").Invoke(hexBox, null); // Ctrl+C on the selection
            });
        }

        [Fact]
        public void BinarySearchListsAPackageLyingDirectlyInTheGameFolder()
        {
            WithWindow(form =>
            {
                // This package sits at the top of InstallDir, outside Data/Client, with "needle"
                // at offset 0 under instance 7.
                Write(Path.Combine(InstallDir, "ClientDeltaBuild2.package"), 0xBEEF, 7, Encoding.UTF8.GetBytes("needle"));
                Find<RadioButton>(form, "ckSearchBinary").Checked = true;
                Find<TextBox>(form, "tbBinaryValue").Text = "u'needle'";
                Search(form);
                // Each entry reads root text|package|hit count; the game folder's own root puts
                // nothing before the first bar, while Data/Client is labelled by its relative
                // path.
                var files = Find<TreeView>(form, "treeViewAero1").Nodes.Cast<TreeNode>().SelectMany(r => r.Nodes.Cast<TreeNode>().Select(p => r.Text + "|" + p.Text + "|" + p.Nodes.Count));
                Assert.Contains("|ClientDeltaBuild2|1", files);
                Assert.Contains(Path.Combine("Data", "Client") + "|ClientDeltaBuild1|1", files);
            });
        }

        [Fact]
        public void BinarySearchEncodesAThreeByteValue()
        {
            var data = Activator.CreateInstance(typeof(GUIPlugin).Assembly.GetType("FindPackage.SearchDataBINARY"));
            var getBytes = data.GetType().GetMethod("GetBytes", BindingFlags.NonPublic | BindingFlags.Instance);

            // This pins the exact three bytes expected for the input "0x012345" with the flag set.
            Assert.Equal(new byte[] { 0xC5, 0xC6, 0x04 }, (byte[])getBytes.Invoke(data, new object[] { "0x012345", true }));
        }

        [Fact]
        public void HexBoxFindResumesFromARepeatedPrefix()
        {
            var type = typeof(GUIPlugin).Assembly.GetType("FindPackage.HexBox");
            using (var hexBox = (Control)Activator.CreateInstance(type))
            {
                // With data AAAB and pattern AAB, matching from index 0 fails at index 2, where B
                // meets A. The only match starts at 1, so a search that resumed after the partial
                // match would miss it.
                type.GetMethod("Load", new[] { typeof(byte[]) }).Invoke(hexBox, new object[] { new byte[] { 0x41, 0x41, 0x41, 0x42 } });
                var find = type.GetMethod("Find", new[] { typeof(byte[]), typeof(int), typeof(int), typeof(GUIPlugin).Assembly.GetType("FindPackage.HexBoxFinds") });
                foreach (var options in new[] { 4, 0 }) // SingleInstance, then all matches
                {
                    var result = find.Invoke(hexBox, new[] { new byte[] { 0x41, 0x41, 0x42 }, 0, 4, Enum.ToObject(find.GetParameters()[3].ParameterType, options) });
                    Assert.NotNull(result);
                    // Both option values must yield exactly one match, and it must start at index
                    // 1.
                    Assert.Equal(1, ((System.Collections.IEnumerable)result.GetType().GetProperty("Result").GetValue(result)).Cast<object>().Select(f => (int)f.GetType().GetProperty("Start").GetValue(f)).Single());
                }
            }
        }

        [Fact]
        public void CopyKeyAndPasteKeyInBothFormats()
        {
            WithWindow(form =>
            {
                var bar = Find<Control>(form, "searchBar");
                // Each pair names a copy handler and the clipboard text it must produce:
                // type-group-instance joined by dashes, or group!instance.type.
                foreach (var (copy, key) in new[] { ("lkCopyKey_LinkClicked", "0x12345678-0x00000001-0x0000000000000004"), ("lkCopyKey2_LinkClicked", "0x00000001!0x0000000000000004.0x12345678") })
                {
                    SetKey(form, "0x12345678", "0x00000001", "0x0000000000000004");
                    Handler(bar, copy);
                    Assert.Equal(key, Clipboard.GetText());
                    // Clearing unchecks the key boxes, so the checked state after pasting proves
                    // that the paste set it.
                    Handler(bar, "lkClearAll_LinkClicked");
                    Assert.False(Find<CheckBox>(form, "ckTGIType").Checked);
                    Handler(bar, "lkPasteKey_LinkClicked");
                    Assert.Equal(new[] { "0x12345678", "0x00000001", "0x0000000000000004" }, new[] { "tbTGIType", "tbTGIGroup", "tbTGIInstance" }.Select(n => Find<TextBox>(form, n).Text));
                    Assert.True(Find<CheckBox>(form, "ckTGIType").Checked && Find<CheckBox>(form, "ckTGIGroup").Checked && Find<CheckBox>(form, "ckTGIInstance").Checked);
                }
            });
        }

        static void WithWindow(Action<Form> test)
        {
            using (var s = new HelperSampleGame())
            {
                var tray = new TrayMetadata { Id = 5, Type = ExchangeItemTypes.Household, Name = "Goth", CreatorName = "Maker" };
                var body = ((MemoryStream)ProtoFactory.CreateStream(tray)).ToArray();
                // The tray body is stored after two 32-bit words, zero and the body's length, and
                // goes into Mods under instance 5.
                Write(Path.Combine(s.Mods, "tray.package"), 0x2A8A5E22, 5, BitConverter.GetBytes(0u).Concat(BitConverter.GetBytes((uint)body.Length)).Concat(body).ToArray());
                Write(Path.Combine(s.Game, "Data", "Client", "ClientDeltaBuild1.package"), 0xBEEF, 6, Encoding.UTF8.GetBytes("xxxxneedlexx"));
                s.Setup(more: SetupParamsOptions.ModsPathOverride, modsPath: s.Mods);
                var plugin = new GUIPlugin { Localizations = new System.Collections.Generic.Dictionary<string, string> { { "MainForm.text", "Find" }, { "searchBar.btnSearch.text", "Go" } } };
                // The call returns with the window still open, so the form is then looked up by
                // name among the open forms.
                plugin.ShowDialog(null, false, false);
                var form = Application.OpenForms.Cast<Form>().Single(f => f.Name == "MainForm");
                // Closing and disposing in finally keeps a failing test from leaving a MainForm
                // open, which would break the Single lookup in later tests.
                try { test(form); }
                finally { form.Close(); form.Dispose(); }
            }
        }

        static void Write(string path, uint type, ulong instance, byte[] data)
        {
            using (var fs = File.Create(path))
            {
                // Writes a package holding one uncompressed resource in group 0; BeginWrite,
                // WriteEntryEx and EndWrite run in that order inside the using block.
                var w = new PackageWriter(fs, 1);
                w.BeginWrite();
                w.WriteEntryEx(new PackageWriter.Entry(type, 0, instance, Package.CompressionType.Uncompressed), data);
                w.EndWrite();
            }
        }

        static void SetKey(Form form, string type, string group, string instance)
        {
            foreach (var (name, value) in new[] { ("TGIType", type), ("TGIGroup", group), ("TGIInstance", instance) })
            {
                Find<TextBox>(form, "tb" + name).Text = value;
                Find<CheckBox>(form, "ck" + name).Checked = true;
            }
        }

        static string Search(Form form)
        {
            var button = Find<Button>(form, "btnSearch");
            // The output is read straight after PerformClick, so the search must finish and leave
            // the button enabled by the time the click returns.
            Assert.True(button.Enabled);
            button.PerformClick();
            Assert.True(button.Enabled);
            return Find<RichTextBox>(form, "rtbOutput").Text;
        }

        /// <summary>
        /// Searches all descendants; Single throws when the name is missing or repeated.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        static int Get(Control c, string property) => (int)c.GetType().GetProperty(property).GetValue(c);

        /// <summary>
        /// Calls a private handler with the control as sender and null event args, so the handler
        /// must not use its args.
        /// </summary>
        static void Handler(Control c, string method) => c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { c, null });
    }
}
