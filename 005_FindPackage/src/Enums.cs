namespace FindPackage
{
	/// <summary>
	/// Flags to choose what to do with the HexeBox when Finding something in it
	/// </summary>
	[System.Flags]
	enum HexBoxFinds
	{
		/// <summary>
		/// SingleInstance has both bits set, so it also tests true for NoHighLight and Reverse with
		/// HasFlag.
		/// </summary>
		None		= 0b0000,
		NoHighLight	= 0b0001,
		Reverse		= 0b0010,
		SingleInstance = 0b0011,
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
