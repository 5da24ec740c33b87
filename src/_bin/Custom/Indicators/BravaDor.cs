/*
 * Tracks the high and low of the first hour after a configured market open each day and plots
 * them, with their midpoint, as three overlay series. OnBarUpdate re-anchors the start time once a
 * day when a bar falls in the open's hour, seeds the range from the first bar at or after the
 * open, and widens it for one hour. After that hour it draws four lines a quarter and a half of
 * the range beyond each extreme. OnStateChange creates the plots with defaults and reapplies the
 * style properties once data is loaded.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using System.Windows.Media;
using NinjaTrader.Custom;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

//This namespace holds Indicators in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
	[CategoryOrder("Template", 0)]
	public class BravaDor : Indicator
	{
		#region Variables
		/// <summary>
		/// Start of the current one-hour window; only its hour is read before the first re-anchor,
		/// after which it carries the bar's date plus the market-open hour and minute.
		/// </summary>
		private DateTime tIBStart = new DateTime(2019, 8, 19, 7, 30, 0);
		private Boolean bShowHigh = true;
		private Brush pPreviousDayHighColor = Brushes.Firebrick;
		private int nPreviousDayHighLineWidth = 4;
		private DashStyleHelper ePreviousDayHighLineStyle;
		private PlotStyle ePreviousDayHighPlotStyle = PlotStyle.Dot;
		private Boolean bShowLow = true;
		private Brush pPreviousDayLowColor = Brushes.LawnGreen;
		private int nPreviousDayLowLineWidth = 4;
		private DashStyleHelper ePreviousDayLowLineStyle;
		private PlotStyle ePreviousDayLowPlotStyle = PlotStyle.Dot;
		private Boolean bDisplayMedian = true;
		private Brush ppPreviousDayMedianColor = Brushes.Wheat;
		private int nPreviousDayMedianLineWidth = 3;
		private DashStyleHelper ePreviousDayMedianLineStyle = DashStyleHelper.Dash;
		private PlotStyle ePreviousDayMedianPlotStyle = PlotStyle.Dot;
		/// <summary>
		/// Running extremes of the current window, carried forward and plotted on every bar until
		/// the next day's window seeds them again.
		/// </summary>
		double dHigh;
		double dLow;
		double dMedian;
		/// <summary>
		/// Set on the first bar at or after the window start; it keeps the outer branch of
		/// OnBarUpdate active for every later bar.
		/// </summary>
		bool bIBStarted;
		/// <summary>
		/// Stops the window from being re-anchored on each bar inside the start hour; it is cleared
		/// on every bar after the window ends, so the next day's start hour can re-arm it.
		/// </summary>
		bool bTimeSet;
		/// <summary>
		/// Set at the first re-anchor and never cleared, so nothing is plotted before the first
		/// window start is reached.
		/// </summary>
		bool bStartDrawing;
		bool bExtensionDrawn;
		#endregion

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description					= @"Enter the description for your new custom Indicator here.";
				Name						= "BravaDor";
				Calculate					= Calculate.OnBarClose;
				IsOverlay					= true;
				DisplayInDataBox			= true;
				DrawOnPricePanel			= true;
				DrawHorizontalGridLines		= true;
				DrawVerticalGridLines		= true;
				PaintPriceMarkers			= true;
				ScaleJustification			= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				//Disable this property if your indicator requires custom values that cumulate with each new market data event. 
				//See Help Guide for additional information.
				IsSuspendedWhileInactive	= true;
				// Only the hour and minute of these defaults are used, so their date parts have no
				// effect.
				tIBStart			= new DateTime(2017, 8, 19, 9, 30, 0);
				dMarketOpen			= new DateTime(2017, 1, 1, 9, 30, 0);

				// Add plots
				AddPlot(new Stroke(pPreviousDayHighColor, ePreviousDayHighLineStyle, nPreviousDayHighLineWidth), ePreviousDayHighPlotStyle, "PriorHigh");
				AddPlot(new Stroke(pPreviousDayLowColor, ePreviousDayLowLineStyle, nPreviousDayLowLineWidth), ePreviousDayLowPlotStyle, "PriorLow");
				AddPlot(new Stroke(pPreviousDayMedianColor, ePreviousDayMedianLineStyle, nPreviousDayMedianLineWidth), ePreviousDayMedianPlotStyle, "Median");
				// Plot creation order fixes the indices used by Plots in DataLoaded and by the
				// PriorHigh, PriorLow and Median accessors.
				IsAutoScale									= false;
				ArePlotsConfigurable						= false;
				string VendorLicenseID = "YOUR_VENDOR_LICENSE_ID";
				string VendorName = "Example Vendor";
				string VendorEmail = "register@vendor.example";
				string VendorURL = "https://vendor.example";
				VendorLicense(VendorName, VendorLicenseID, VendorURL, VendorEmail);
			}
			else if (State == State.DataLoaded)
			{			//Runs on startup and is good for intializing things
				// Style properties can be changed after SetDefaults built the plots, so the
				// current values are copied onto each plot here.
				Plots[0].Brush = pPreviousDayHighColor;
				Plots[0].DashStyleHelper = ePreviousDayHighLineStyle;
				Plots[0].PlotStyle = ePreviousDayHighPlotStyle;
				Plots[0].Width = nPreviousDayHighLineWidth;
				Plots[1].Brush = pPreviousDayLowColor;
				Plots[1].DashStyleHelper = ePreviousDayLowLineStyle;
				Plots[1].PlotStyle = ePreviousDayLowPlotStyle;
				Plots[1].Width = nPreviousDayLowLineWidth;
				Plots[2].Brush = pPreviousDayMedianColor;
				Plots[2].DashStyleHelper = ePreviousDayMedianLineStyle;
				Plots[2].PlotStyle = ePreviousDayMedianPlotStyle;
				Plots[2].Width = nPreviousDayMedianLineWidth;
			}
		}

		protected override void OnBarUpdate()
		{
			// Any bar in the open's hour re-anchors, e.g. with a 9:30 open a 9:00 bar sets today's
			// 9:30 start, but the range is not seeded until the 9:30 bar passes the check below.
			if (Time[0].Hour == tIBStart.Hour && bTimeSet == false)
			{
				// The date comes from the bar and the time from dMarketOpen, so changing Market
				// Open shifts every later window.
				tIBStart = new DateTime(Time[0].Year, Time[0].Month, Time[0].Day, dMarketOpen.Hour, dMarketOpen.Minute, 0);
				bTimeSet = true;
				bStartDrawing = true;
				bIBStarted = false;
				bExtensionDrawn = false;
			}

			// Comparing OLE automation dates orders the two times the same way a DateTime
			// comparison would.
			if (Time[0].ToOADate() >= tIBStart.ToOADate() || bIBStarted)
			{
				if (Time[0].ToOADate() >= tIBStart.ToOADate() && bIBStarted == false)
				{
					bIBStarted = true;
					dHigh = High[0];
					dLow = Low[0];
					dMedian = (High[0] + Low[0]) / 2f;
				}
				else if (Time[0].ToOADate() <= tIBStart.AddSeconds(3600).ToOADate())
				{
					if (dHigh < High[0]) dHigh = High[0];
					if (dLow > Low[0]) dLow = Low[0];
				}
				else
				{
					if (bExtensionDrawn == false)
					{
						// With a range of 4510 high and 4490 low, the four lines sit at 4515 and
						// 4520 above and at 4485 and 4480 below, running from the window end to
						// twelve hours (43200 seconds) after the start. Adding CurrentBar to each
						// tag keeps every day's lines instead of replacing the previous day's.
						Draw.Line(this, "IBH25" + CurrentBar.ToString(), false, tIBStart.AddSeconds(3600), (dHigh - dLow) * 0.25 + dHigh, tIBStart.AddSeconds(43200), (dHigh - dLow) * 0.25 + dHigh, Brushes.Red, NinjaTrader.Gui.DashStyleHelper.Solid,3);
						Draw.Line(this, "IBH50" + CurrentBar.ToString(), false, tIBStart.AddSeconds(3600), (dHigh - dLow) * 0.5 + dHigh, tIBStart.AddSeconds(43200), (dHigh - dLow) * 0.5 + dHigh, Brushes.Yellow, NinjaTrader.Gui.DashStyleHelper.Solid,3);
						Draw.Line(this, "IBH25D" + CurrentBar.ToString(), false, tIBStart.AddSeconds(3600), (dLow - (dHigh - dLow) * 0.25), tIBStart.AddSeconds(43200), (dLow - (dHigh - dLow) * 0.25), Brushes.Red, NinjaTrader.Gui.DashStyleHelper.Solid,3);
						Draw.Line(this, "IBH50D" + CurrentBar.ToString(), false, tIBStart.AddSeconds(3600), (dLow - (dHigh - dLow) * 0.5), tIBStart.AddSeconds(43200), (dLow - (dHigh - dLow) * 0.5), Brushes.Yellow, NinjaTrader.Gui.DashStyleHelper.Solid,3);
						// Guards against redrawing on every later bar of the same day.
						bExtensionDrawn = true;
					}
					bTimeSet = false;
				}
			}
			if (bStartDrawing)
			{
				// Each series is left unset on a bar when its display flag is off.
				if (bShowHigh) PriorHigh[0] = dHigh;
				if (bShowLow) PriorLow[0] = dLow;
				// The median is recomputed from the current extremes, so it tracks the range as it
				// widens.
				if (bDisplayMedian) Median[0] = (dHigh + dLow) / 2f;
			}
		}

		/// <summary>
		/// Only the hour and minute of this value are read, when the window start is built.
		/// </summary>
		[PropertyEditor("NinjaTrader.Gui.Tools.TimeEditorKey")]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Market Open", GroupName = "Market Hours", Order = 1)]
		public DateTime dMarketOpen
		{ get; set; }
		

		[Display(ResourceType = typeof(Custom.Resource), Name = "Display High", GroupName = "Previous Days Information", Order = 5)]
		public Boolean ShowHigh
		{
			get { return bShowHigh; }
			set { bShowHigh = value; }
		}

		[XmlIgnore()]
		[Display(ResourceType = typeof(Custom.Resource), Name = "High Color", GroupName = "Previous Days Information", Order = 6)]
		public Brush PreviousDayHighColor
		{
			get { return pPreviousDayHighColor; }
			set { pPreviousDayHighColor = value; }
		}

		// Serialize our Color object
		[Browsable(false)]
		public string pPreviousDayHighColorSerialize
		{
			get { return Serialize.BrushToString(pPreviousDayHighColor); }
			set { pPreviousDayHighColor = Serialize.StringToBrush(value); }
		}

		[Display(Name="Previous High Line Width", Order=7, GroupName="Previous Days Information")]
		public int PreviousDayHighLineWidth
		{ 
			get { return nPreviousDayHighLineWidth; }
			// Widths below 1 are raised to 1, so zero or negative input still draws a visible
			// line.
			set { nPreviousDayHighLineWidth = Math.Max(1, value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous High Line Style", GroupName = "Previous Days Information", Order = 8)]
		public DashStyleHelper PreviousDayHighLineStyle
		{
			get { return ePreviousDayHighLineStyle; }
			set { ePreviousDayHighLineStyle = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous High Plot Style", GroupName = "Previous Days Information", Order = 9)]
		public PlotStyle PreviousDayHighPlotStyle
		{
			get { return ePreviousDayHighPlotStyle; }
			set { ePreviousDayHighPlotStyle = value; }
		}


		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Low", GroupName = "Previous Days Information", Order = 10)]
		public Boolean ShowLow
		{
			get { return bShowLow; }
			set { bShowLow = value; }
		}

		[XmlIgnore()]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Low Color", GroupName = "Previous Days Information", Order = 11)]
		public Brush PreviousDayLowColor
		{
			get { return pPreviousDayLowColor; }
			set { pPreviousDayLowColor = value; }
		}

		// Serialize our Color object
		[Browsable(false)]
		public string pPreviousDayLowColorSerialize
		{
			get { return Serialize.BrushToString(pPreviousDayLowColor); }
			set { pPreviousDayLowColor = Serialize.StringToBrush(value); }
		}

		[Display(Name="Previous Low Line Width", Order=12, GroupName="Previous Days Information")]
		public int PreviousDayLowLineWidth
		{ 
			get { return nPreviousDayLowLineWidth; }
			// Clamped to a minimum of 1 like the other width setters.
			set { nPreviousDayLowLineWidth = Math.Max(1, value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Low Line Style", GroupName = "Previous Days Information", Order = 13)]
		public DashStyleHelper PreviousDayLowLineStyle
		{
			get { return ePreviousDayLowLineStyle; }
			set { ePreviousDayLowLineStyle = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Day Low Plot Style", GroupName = "Previous Days Information", Order=14)]
		public PlotStyle PreviousDayLowPlotStyle
		{
			get { return ePreviousDayLowPlotStyle; }
			set { ePreviousDayLowPlotStyle = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Median", GroupName = "Previous Days Information", Order = 15)]
		public Boolean DisplayMedian
		{
			get { return bDisplayMedian; }
			set { bDisplayMedian = value; }
		}

		[XmlIgnore()]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Median Color", GroupName = "Previous Days Information", Order = 16)]
		public Brush pPreviousDayMedianColor
		{
			get { return ppPreviousDayMedianColor; }
			set { ppPreviousDayMedianColor = value; }
		}

		// Serialize our Color object
		[Browsable(false)]
		public string ppPreviousDayMedianColorSerialize
		{
			get { return Serialize.BrushToString(ppPreviousDayMedianColor); }
			set { ppPreviousDayMedianColor = Serialize.StringToBrush(value); }
		}

		[Display(Name="Previous Median Line Width", Order=17, GroupName="Previous Days Information")]
		public int PreviousDayMedianLineWidth
		{ 
			get { return nPreviousDayMedianLineWidth; }
			// Clamped to a minimum of 1 like the other width setters.
			set { nPreviousDayMedianLineWidth = Math.Max(1, value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Median Line Style", GroupName = "Previous Days Information", Order = 18)]
		public DashStyleHelper PreviousDayMedianLineStyle
		{
			get { return ePreviousDayMedianLineStyle; }
			set { ePreviousDayMedianLineStyle = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Previous Day Medain Plot Style", GroupName = "Previous Days Information", Order=19)]
		public PlotStyle PreviousDayMedianPlotStyle
		{
			get { return ePreviousDayMedianPlotStyle; }
			set { ePreviousDayMedianPlotStyle = value; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public Series<double> PriorHigh
		{
			get { return Values[0]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public Series<double> PriorLow
		{
			// Second plot, the window low.
			get { return Values[1]; }
		}


		[Browsable(false)]
		[XmlIgnore()]
		public Series<double> Median
		{
			// Third plot, the midpoint of the current high and low.
			get { return Values[2]; }
		}
	}
}
