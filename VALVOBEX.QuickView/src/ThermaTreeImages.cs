namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Image indices of the folder tree's image list (imageListTree)
	/// </summary>
	public enum ThermaTreeImages
	{
		ClosedFolder	= 0,
		OpenFolder		= 1,
		MyPictures		= 2,
		ShortCut		= 3,
		Camera			= 4
	};
}
