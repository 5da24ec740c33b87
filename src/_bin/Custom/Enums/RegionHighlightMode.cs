namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// Internal, so only this assembly can refer to it, unlike TextPosition below, which is public
	/// and converted through resources.
	/// </summary>
	internal enum RegionHighlightMode { Time, Price }
	[System.ComponentModel.TypeConverterAttribute("NinjaTrader.Custom.ResourceEnumConverter")]
	public enum TextPosition
	{
		/// <summary>
		/// Bottom left corner of the screen.
		/// </summary>
		BottomLeft,

		/// <summary>
		/// Bottom right corner of the screen.
		/// </summary>
		BottomRight,

		/// <summary>
		/// In the center of the screen.
		/// </summary>
		Center,

		/// <summary>
		/// Top left corner of the screen.
		/// </summary>
		TopLeft,

		/// <summary>
		/// Top right corner of the screen.
		/// </summary>
		TopRight
	}
}
