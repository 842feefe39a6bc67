/*
 * Enums for platform, product edition and user folder; folder values are pinned from 0 to 3.
 */
namespace Sims4.GameSetup
{
	public enum GamePlatformID
	{
		Unknown,
		Windows,
		MacOS,
		Xbox,
		PlayStation,
		Linux
	}

	public enum GameInfoProduct
	{
		Base,
		Demo,
		Legacy,
		Beta,
		Unknown
	}

	public enum GameUserFolderName
	{
		None = 0,
		Mods = 1,
		Tray = 2,
		saves = 3
	}
}
