namespace Sims4TrayImporter {
	/// <summary>
	/// CCModsCategory: the item categories of the CC store ("unknown", "cas", "build/buy" in CCXmlStore.UpdateStore)
	/// </summary>
	internal enum CCModsCategory {
		Unknown = 0,
		Cas = 1,
		BuildBuy = 2,
	}
}
