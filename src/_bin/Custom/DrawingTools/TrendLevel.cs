/*
 * Declares a PriceLevel drawing tool that adds no members of its own.
 */
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart; 

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class TrendLevel : PriceLevel
	{
		#region Properties
		#endregion
	}
}
