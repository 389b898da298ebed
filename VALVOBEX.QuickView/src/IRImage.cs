namespace IRImage
{
	/// <summary>
	/// Analysis symbol types, as AnalyzeSymbol.Type holds them (AnalyzeSymbols counts the same
	/// values: spots 1, areas 4/8/16, lines 64/128, deltas 1024, isotherms 0xBABE).
	/// </summary>
	public enum VALVOBEX_Analysis
	{
		SpotLabel      = 1,
		AreaLabel      = 4,
		ImageLabel     = 8,
		DiffAreaLabel  = 16,
		LineLabel      = 64,
		DiffLineLabel  = 128,
		DeltaTempLabel = 1024,
		IsoThermLabel  = 0xBABE
	}

	/// <summary>
	/// Isotherm types, as AnalyzeSymbol.IsoType holds them.
	/// </summary>
	public enum VALVOBEX_IsoType
	{
		ABOVE      = 0,
		BELOW      = 1,
		INRANGE    = 2,
		ABOVEBELOW = 3
	}
}
