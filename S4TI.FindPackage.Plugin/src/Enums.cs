namespace FindPackage
{
	/// <summary>
	/// Flags to choose what to do with the HexeBox when Finding something in it
	/// </summary>
	[System.Flags]
	enum HexBoxFinds
	{
		None		= 0b0000,
		NoHighLight	= 0b0001,
		Reverse		= 0b0010,
		SingleInstance = 0b0100,
	}

	enum HexEditorActiveWorkSpace
	{
		None,
		Binary,
		Text,
	}

	enum HexEditorInsertMode
	{
		Insert,
		Overwrite,
	}

	/// <summary>
	/// Which base folder a PathReference came from.
	/// </summary>
	enum PathOrigin
	{
		Unknown,
		Game,
		Save,
		Mods,
	}

	/// <summary>
	/// TGI, STBL or raw binary search.
	/// </summary>
	enum SearchMode
	{
		TGI,
		STBL,
		BINARY,
	}
}
