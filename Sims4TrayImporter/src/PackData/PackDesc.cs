/*
 * Reads pack tuning from a client package in the install directory and converts the matching
 * resource to XML limited to the PACK_SPECIFIC_DATA and PACK_RELEASE_ORDER nodes. It then builds
 * one PackInfo per tuple, with localized names, icon keys and a region list. Localized text comes
 * from stringsCache, which PreloadStringTables fills before any GetLocalizedString call. Resource
 * keys are parsed from dash-separated hex fields, and images are decoded from DDS resources found
 * in client delta packages. Release order is each pack id's index in the comma list that follows
 * the last "---" of the release-order CDATA.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Sims4.Common.Enums;
using Sims4.GameData;
using Sims4.GameData.Component;
using Sims4.GameData.Resources;
using Sims4.GameInfos;
using Sims4.Localization;

using SysPath = System.IO.Path;

namespace Sims4TrayImporter.PackData {
	public class PackDesc {
		/// <summary>
		/// Holds one pack's parsed tuning; each localized text sits beside the numeric key it was
		/// looked up with, and IconKeys and Icons share slot positions.
		/// </summary>
		private class PackInfo {
			public GamePackID PackId { get; set; }

			public uint FilterNameLocKey { get; set; }
			public string FilterName { get; set; }

			public uint CreditTitleLocKey { get; set; }
			public string CreditTitle { get; set; }

			public uint ShortDescriptionLocKey { get; set; }
			public string ShortDescription { get; set; }

			public GamePackType PackType { get; set; }
			public string WebStoreId { get; set; }

			public ResourceKeyInstanceFirst[] IconKeys { get; set; }
			public Image[] Icons { get; set; }
			public int ReleaseOrder { get; set; }

			public List<RegionInfo> RegionList { get; set; }

			/// <summary>
			/// Uses the credit title, or the filter name when the title is null, empty or
			/// whitespace; the id always comes first.
			/// </summary>
			public override string ToString() {
				if (string.IsNullOrWhiteSpace(CreditTitle)) { return PackId + " " + FilterName; }
				return PackId + " " + (CreditTitle ?? FilterName ?? "");
			}
		}

		/// <summary>
		/// One entry of a pack's region_list; ParallaxLayerKeys and ParallaxLayers are allocated
		/// together with the CDATA list's length and stay null when that list is empty.
		/// </summary>
		private class RegionInfo {
			public string Name { get; set; }
			public ResourceKeyInstanceFirst OverlayLayerKey { get; set; }
			public Image OverlayLayer { get; set; }
			public string Description { get; set; }
			public bool IsDestination { get; set; }
			public ResourceKeyInstanceFirst[] ParallaxLayerKeys { get; set; }
			public Image[] ParallaxLayers { get; set; }
		}

		/// <summary>
		/// Instance id of the tuning resource read by LoadDescriptions; comparing against it also
		/// selects the node filter used for the XML conversion.
		/// </summary>
		private const UInt64 resource_id = 0x7840ECB967E93D5E;

		/// <summary>
		/// Maps locale to string key to text; only PreloadStringTables sets it, and while it is
		/// null GetLocalizedString throws inside its try and returns an empty string.
		/// </summary>
		private Dictionary<LocaleCode, Dictionary<uint, string>> stringsCache;

		/// <summary>
		/// Any exception raised while loading or walking the XML is caught by the outer catch, and
		/// the method then simply returns.
		/// </summary>
		private void LoadDescriptions() {
			var instanceId = resource_id;
			try {
				if (instanceId != 0) {
					DataParser parser = null;
					using (var pack = Package.Open(SysPath.Combine(GameInstallation.InstallDir, @"Data\Client\ClientDeltaBuild0.package"))) {
						var entry = pack.Find(null, null, instanceId);
						// When no entry is found the stream is null, which using accepts, so
						// parser stays null and the XML below is empty.
						using (var xmlStream = entry != null ? pack.OpenResource(entry.Value) : null) {
							if (xmlStream != null) { parser = DataParser.Open(xmlStream); }
						}
					}
					var nodeList = instanceId == resource_id
						? new[] {"PACK_SPECIFIC_DATA", "PACK_RELEASE_ORDER"}
						: null;
					var xml = parser == null ? "" : new DataParserXMLConverter().ToXml(parser, false, nodeList);
					if (!string.IsNullOrWhiteSpace(xml)) {
						var packInfos = new List<PackInfo>(20);

						var root = XElement.Parse(xml);
						var node = root.GetElement("PACK_SPECIFIC_DATA", throwIfMissing: false);
						if (node != null) {
							// String tables load only when pack data exists, and always before the
							// first GetLocalizedString call in the loop.
							PreloadStringTables();
							foreach (var nodePack in node.GetElements("PackSpecificDataTuple")) {
								var packInfo = new PackInfo();
								node = nodePack.GetElement("packId", throwIfMissing: false);
								// A missing or non-numeric packId becomes -1; a parsed value is
								// narrowed to short, so for example 70000 becomes 4464.
								if (!int.TryParse(node?.GetAttributeValue("data_value"), out int packId)) {
									packInfo.PackId = (GamePackID)(-1);
								} else {
									packInfo.PackId = (GamePackID)(short) packId;
								}

								var nodePackData = nodePack.Element("packData")?.Element("TunablePackDataTuple");
								if (nodePackData != null) {
									// Slots are fixed: 0 is icon_32, 1 is icon_64, 2 is icon_128
									// and 3 is icon_unowned; a missing element yields the default
									// key.
									packInfo.IconKeys = new ResourceKeyInstanceFirst[4];
									packInfo.IconKeys[0] = ParseResourceKey(
										nodePackData.GetElement("icon_32", throwIfMissing: false)
											?.GetAttributeValue("data_value"));
									packInfo.IconKeys[1] = ParseResourceKey(
										nodePackData.GetElement("icon_64", throwIfMissing: false)
											?.GetAttributeValue("data_value"));
									packInfo.IconKeys[2] = ParseResourceKey(
										nodePackData.GetElement("icon_128", throwIfMissing: false)
											?.GetAttributeValue("data_value"));
									packInfo.IconKeys[3] = ParseResourceKey(
										nodePackData.GetElement("icon_unowned", throwIfMissing: false)
											?.GetAttributeValue("data_value"));

									packInfo.Icons = new Image[4];
									// Only slot 0 is decoded here; the other Icons entries remain
									// null.
									packInfo.Icons[0] = ExtractImage(packInfo.IconKeys[0]);

									packInfo.FilterNameLocKey =
										ParseUint(nodePackData.Element("filter_name")?.GetAttributeValue("data_value"));
									// A key of 0, or one missing from every table, gives an empty
									// string rather than null, so the Replace calls below always
									// have a string.
									packInfo.FilterName = GetLocalizedString(packInfo.FilterNameLocKey);
									packInfo.CreditTitleLocKey =
										ParseUint(nodePackData.Element("credits_title")?.GetAttributeValue("data_value"));
									packInfo.CreditTitle = GetLocalizedString(packInfo.CreditTitleLocKey);
									packInfo.ShortDescriptionLocKey =
										ParseUint(
											nodePackData.Element("short_description")?.GetAttributeValue("data_value"));
									// Turns literal backslash-n sequences from the string table
									// into real line breaks.
									packInfo.ShortDescription =
										GetLocalizedString(packInfo.ShortDescriptionLocKey).Replace("\\n", "\n");
									packInfo.WebStoreId = nodePackData.Element("webstore_id")?.GetAttributeValue("data_value");
									// pack_type goes through ParseUint, so a missing or unparsable
									// value becomes pack type 0.
									packInfo.PackType = (GamePackType)(int)
										ParseUint(nodePackData.Element("pack_type")?.GetAttributeValue("data_value"));

									packInfo.RegionList = new List<RegionInfo>();
									var nodeRegions = nodePackData.GetElement("region_list", throwIfMissing: false)
										?.GetElements("TunablePackRegionTuple");
									if (nodeRegions != null) {
										foreach (var nodeRgn in nodeRegions) {
											var regionInfo = new RegionInfo();
											packInfo.RegionList.Add(regionInfo);

											regionInfo.Name = GetLocalizedString(ParseUint(
												nodeRgn.GetElement("region_name", throwIfMissing: false)
													.GetAttributeValue("data_value")));
											regionInfo.Description =
												GetLocalizedString(ParseUint(
													nodeRgn.GetElement("region_description", throwIfMissing: false)
														.GetAttributeValue("data_value"))).Replace("\\n", "\n");
											regionInfo.OverlayLayerKey = ParseResourceKey(
												nodeRgn.GetElement("overlay_layer", throwIfMissing: false)
													.GetAttributeValue("data_value"));
											// The element's first child must be CDATA; any other
											// node gives an empty list.
											var parallaxLayers = ExtractCDATA(
												((nodeRgn.GetElement("parallax_layers", throwIfMissing: false).FirstNode as XCData)?
													.Value ?? ""));
											if (parallaxLayers != null && parallaxLayers.Length > 0) {
												regionInfo.ParallaxLayerKeys =
													new ResourceKeyInstanceFirst[parallaxLayers.Length];
												regionInfo.ParallaxLayers = new Image[parallaxLayers.Length];
												for (int i = 0; i < parallaxLayers.Length; i++) {
													regionInfo.ParallaxLayerKeys[i] = ParseResourceKey(parallaxLayers[i].Trim());
												}
											}

											// bool.Parse accepts only "True" or "False" in any
											// letter case; other text throws, which ends the whole
											// load at the outer catch.
											regionInfo.IsDestination = bool.Parse(
												nodeRgn.GetElement("is_destination_region", throwIfMissing: false)
													.GetAttributeValue("data_value"));
										}
									}
								}
								// A pack is kept even without packData, leaving its icons, texts
								// and regions null.
								packInfos.Add(packInfo);
							}
						}
						node = root.GetElement("PACK_RELEASE_ORDER", throwIfMissing: false);
						if (node != null) {
							var order = ExtractCDATA((node.FirstNode as XCData)?.Value ?? "");
							if (order != null && order.Length > 0) {
								// Ids are parsed like ParseInt and narrowed to short to match
								// PackId; a pack absent from the list gets ReleaseOrder -1, and
								// with list "5, 9, 2" the pack with id 2 gets order 2.
								var em_release_order =
									order.Select(k => (GamePackID)(short) ParseInt(k)).ToList();
								foreach (var info in packInfos) {
									info.ReleaseOrder = em_release_order.IndexOf(info.PackId);
								}
							}
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Keeps only the text after the last "---", then splits on commas, dropping empty parts
		/// and trimming each; "a---b---1, 2,,3" gives "1", "2" and "3". Null gives an empty array.
		/// </summary>
		private string[] ExtractCDATA(string value) {
			if (value == null) { return new string[0]; }
			var cdata = value.LastIndexOf("---");
			if (cdata != -1) {
				cdata += 3;
				value = value.Substring(cdata);
			}
			return (value ?? "").Trim().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim())
				.ToArray();
		}

		/// <summary>
		/// Accepts lowercase "0x" hex or plain decimal, so "0x1F" gives 31 and "42" gives 42; null,
		/// "0X" forms and anything unparsable return 0, which callers treat as no value.
		/// </summary>
		private uint ParseUint(string value) {
			if (value != null && value.StartsWith("0x")) {
				if (uint.TryParse(value?.Replace("0x", ""), NumberStyles.AllowHexSpecifier, null, out uint data)) {
					return data;
				}
			}
			if (uint.TryParse(value, out var data1)) { return data1; }
			return 0;
		}

		/// <summary>
		/// Follows ParseUint's rules, but hex is read as a 32-bit pattern, so "0xFFFFFFFF" gives
		/// -1.
		/// </summary>
		private int ParseInt(string value) {
			if (value != null && value.StartsWith("0x")) {
				if (int.TryParse(value?.Replace("0x", ""), NumberStyles.AllowHexSpecifier, null, out int data)) {
					return data;
				}
			}
			if (int.TryParse(value, out var data1)) { return data1; }
			return 0;
		}

		/// <summary>
		/// Expects three dash-separated hex fields, the first 64-bit and the other two 32-bit, each
		/// with an optional 0x; null, too few parts or bad hex all give the default key.
		/// </summary>
		private ResourceKeyInstanceFirst ParseResourceKey(string value) {
			try {
				var p = value.Split('-');
				return new ResourceKeyInstanceFirst(
					ulong.Parse(p[0].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
					uint.Parse(p[1].Replace("0x", ""), NumberStyles.AllowHexSpecifier),
					uint.Parse(p[2].Replace("0x", ""), NumberStyles.AllowHexSpecifier));
			} catch {}

			return default(ResourceKeyInstanceFirst);
		}

		/// <summary>
		/// Gathers string packages from Data\Client, then Delta, then every top-level folder
		/// matching ?P??; for the same locale and key a later package overwrites an earlier one,
		/// and empty strings are never stored.
		/// </summary>
		private void PreloadStringTables() {
			var gameDir = GameInstallation.InstallDir;
			var eps = Directory.EnumerateFiles(SysPath.Combine(gameDir, @"Data\Client"), "Strings_???_??.package");
			var deltaEps = Directory.EnumerateFiles(SysPath.Combine(gameDir, "Delta"), "Strings_???_??.package");
			var jungleEps = Directory.EnumerateDirectories(gameDir, "?P??")
				.SelectMany(dir => Directory.EnumerateFiles(dir, "Strings_???_??.package"));
			var allEps = eps.Concat(deltaEps).Concat(jungleEps);
			var dict = new Dictionary<LocaleCode, Dictionary<uint, string>>();
			foreach (var packageFile in allEps) {
				using (var pack = Package.Open(packageFile))
					foreach (var stringfile in pack.FindAll(0x220557DAu, null, null)) {
						using (var stream = pack.OpenResource(stringfile)) {
							// The locale code comes from the entry's extended instance shifted
							// right by 24 bits.
							var locale = (LocaleCode) (stringfile.mInstanceEx >> 24);
							if (!dict.TryGetValue(locale, out var strings)) { dict[locale] = strings = new Dictionary<uint, string>(); }
							foreach (var kvp in new StringTable(stream).Entries) {
								if (kvp.Value != null && kvp.Value.Length > 0) { strings[kvp.Key] = kvp.Value; }
							}
						}
					}
			}
			// Assigned only after every package is read, so an exception leaves the previous cache
			// in place.
			stringsCache = dict;
		}

		/// <summary>
		/// Chooses the UI culture's locale if it is known and loaded, otherwise the install locale;
		/// if that table is missing, English, else the first table. A key absent from the chosen
		/// table is retried in the install locale's table, and any miss or exception gives an empty
		/// string.
		/// </summary>
		private string GetLocalizedString(uint key) {
			try {
				if (!LocaleCulture.TryGetCode(System.Globalization.CultureInfo.CurrentUICulture.Name, out var locale) ||
				    !stringsCache.ContainsKey(locale)) {
					locale = LocaleCulture.GetCode(GameInstallation.Locale);
				}
				if (!stringsCache.TryGetValue(locale, out var tbl) &&
				    (locale == LocaleCode.English || !stringsCache.TryGetValue(LocaleCode.English, out tbl))) {
					tbl = stringsCache.Values.FirstOrDefault();
				}
				if (tbl != null) {
					if (tbl.TryGetValue(key, out var value)) { return value; }
					var install_locale = LocaleCulture.GetCode(GameInstallation.Locale);
					if (locale != install_locale && stringsCache.TryGetValue(install_locale, out tbl) && tbl.TryGetValue(key, out value)) {
						return value;
					}
				}
			}
			catch {}

			return string.Empty;
		}

		/// <summary>
		/// Opens each ClientDeltaBuild?.package in enumeration order and decodes the first DDS
		/// match; an empty key skips every search and returns null.
		/// </summary>
		private Image ExtractImage(ResourceKeyInstanceFirst resourceKey) {
			var eps = Directory.EnumerateFiles(SysPath.Combine(GameInstallation.InstallDir, @"Data\Client"), "ClientDeltaBuild?.package");
			foreach (var packageFile in eps) {
				using (var pack = Package.Open(packageFile)) {
					if (resourceKey.IsEmpty) { continue; }
					var entry = pack.Find(resourceKey.Type, resourceKey.Group, resourceKey.Instance);
					if (entry != null) {
						using (var stream = pack.OpenResource(entry.Value)) {
							var dds = DDSFile.LoadFrom(stream);
							var image = dds.GetImage();
							return image;
						}
					}
				}
			}
			return null;
		}
	}
}
