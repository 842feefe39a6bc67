using System;
using System.IO;
using Sims4.Common;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;

namespace Sims4TrayImporter.Helpers
{
	public class MtxCatalogUtilities
	{
		public enum DLCType : UInt16
		{
			None = 0x0000,

			Sims3Bonus = 0xF68C,
			Sims4Prima = 0xE383,
			Sims4Deluxe = 0xAB5C,

			UnknownDLC = 0xFFFF,

			// Names callers use for the members above
			BaseDeluxe = Sims4Deluxe,
			BaseRewards_TS3 = Sims3Bonus,
			BasePrima = Sims4Prima,
			NotDefined = UnknownDLC,
		}

		/// <summary>
		/// Checks that the specified id is in the DLC range - should check the last group id
		/// </summary>
		/// <param name="id"></param>
		/// <param name="dlcType"></param>
		/// <returns></returns>
		public static bool IsDLC(UInt64 id, out DLCType dlcType)
		{
			if (IsSims4Deluxe(id))
			{
				dlcType = DLCType.Sims4Deluxe;
				return true;
			}
			if (IsSims4Prima(id))
			{
				dlcType = DLCType.Sims4Prima;
				return true;
			}
			if (IsSims3Bonus(id))
			{
				dlcType = DLCType.Sims3Bonus;
				return true;
			}
			dlcType = DLCType.None;
			return false;
		}
		/// <summary>
		/// The id of the sims 4 delux pack objects
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool IsSims4Deluxe(UInt64 id)
		{
			switch (id)
			{
				case 31670:
				case 31672:
				case 31675:
				case 31678:
				case 31936:
				case 33367:
				case 33621:
				case 34596:
				case 34816:
				case 34820:

				case 35991:
				case 36006: //"sims4dlx"
				case 36372: // "sims4_att_bedding_s"
				case 36494:
				case 36499:

				case 37197:
				case 37387:
				case 37516:
				case 37532:
				case 37951:

				case 38065:
				case 38102:
				case 38224:
				case 38233:
				case 38865:
				case 38873: // "sims4_cas_hair_pup"
				case 38887:

				case 39106: // "sims4_bld_wallpaintover_m"
				case 39661:
				case 39827:

				case 41667: // electronics set
				case 41668:
				case 41670:
				case 41687:

				case 41911:
				case 42118:

				case 42378:
				case 42387:
				case 42390:
				case 42392:
				case 42393:
				case 42399:
				case 42400:
				case 42401:

				case 42584: // sims4dlx_kit_sf
				case 42620: // sims4dlx_kit_bb

				case 43868: // other - multimedia studio
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// The id of the sims 4 prima pack objects
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool IsSims4Prima(UInt64 id)
		{
			// These two ids are compared as plain numbers, so the hex form only changes how they
			// are written.
			if (
				id == 0x7BC5   // Spark Motorcycle
				|| id == 0xE383)// NightWatch Trout
				return true;
			return false;
		}
		/// <summary>
		/// The id of the sims 3 bonus pack objects
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool IsSims3Bonus(UInt64 id)
		{
			switch (id)
			{
				case 33587: // awards trophy
				case 33589: // Capture Celebrating at any Festival
				case 33591: // Capture Crazy Alien Football (at the beach)
				case 33593: // First public performance of Forget Me Not
				case 33596:
				case 33598:
				case 33600:
				case 33602:
				case 33604:
				case 33606:
				case 33608:

				case 33733:
				case 38190: // sim3exp_bedspread_spirals_pk_001
				case 63116: // feastoffever...
					return true;
				default:
					return false;
			}
		}

		private static string GetInstallDir()
		{
			return GameInstallation.InstallDir;
		}
		public static string GetGameVersionFromDefaultINI()
		{
			string gameVersion = "1.0.0.0";
			try
			{
				var content = File.ReadAllText(Path.Combine(GetInstallDir(), "Game", "Bin", "Default.ini"));
				var ivsr_id = content.IndexOf("[Version]", StringComparison.InvariantCultureIgnoreCase);
				if (ivsr_id != -1)
				{
					// Searches from the [Version] header onward, so a gameversion key found in a
					// later section also counts.
					var sp_id = content.IndexOf("gameversion", ivsr_id, StringComparison.InvariantCultureIgnoreCase);
					if (sp_id != -1)
					{
						var begin_id = sp_id + "gameversion".Length;
						// A key on the last line with no newline runs past the end and throws,
						// which the catch turns into the default.
						while (content[begin_id] != '\r' && content[begin_id] != '\n')
						{
							begin_id++;
						}
						gameVersion = content.Substring(sp_id, begin_id - sp_id).Split('=')[1].Trim();
						return gameVersion;
					}
				}
			}
			catch
			{
			}
			return gameVersion;
		}
		public static bool TryGetGameVersionFromDefaultINI(out string gameVersion)
		{
			gameVersion = "1.0.0.0";
			try
			{
				var content = File.ReadAllText(Path.Combine(GetInstallDir(), "Game", "Bin", "Default.ini"));
				var ivsr_id = content.IndexOf("[Version]", StringComparison.InvariantCultureIgnoreCase);
				if (ivsr_id != -1)
				{
					var sp_id = content.IndexOf("gameversion", ivsr_id, StringComparison.InvariantCultureIgnoreCase);
					if (sp_id != -1)
					{
						var begin_id = sp_id + "gameversion".Length;
						while (content[begin_id] != '\r' && content[begin_id] != '\n')
						{
							begin_id++;
						}
						gameVersion = content.Substring(sp_id, begin_id - sp_id).Split('=')[1].Trim();
						return true;
					}
				}
			}
			catch
			{
			}
			return false;
		}
	}
}
