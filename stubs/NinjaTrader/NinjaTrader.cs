// Stand-in for the NinjaTrader 8 platform, the host that loads NinjaScript: only what the scripts under
// src/_bin/Custom call, and the host's part of running an indicator (SetState, AddBar). Not NinjaTrader's code.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.Cbi { internal class Unused { } }	// imported by BravaDor, nothing in it used

namespace NinjaTrader.Data { internal class Unused { } }	// imported by BravaDor, nothing in it used

namespace NinjaTrader.Custom
{
	/// <summary>The resources the Display attributes name; nothing of it is called.</summary>
	public static class Resource { }
}

namespace NinjaTrader.Gui
{
	public enum DashStyleHelper { Solid, Dash }

	public enum PlotStyle { Dot }

	public class Stroke
	{
		public Stroke(Brush brush, DashStyleHelper dashStyleHelper, int width)
		{
			Brush = brush;
			DashStyleHelper = dashStyleHelper;
			Width = width;
		}

		public Brush Brush { get; set; }
		public DashStyleHelper DashStyleHelper { get; set; }
		public int Width { get; set; }
	}

	public class Plot : Stroke
	{
		public Plot(Stroke stroke, PlotStyle plotStyle, string name) : base(stroke.Brush, stroke.DashStyleHelper, stroke.Width)
		{
			PlotStyle = plotStyle;
			Name = name;
		}

		public PlotStyle PlotStyle { get; set; }
		public string Name { get; }
	}

	/// <summary>Saves a solid colour brush as text (#AARRGGBB) and reads it back.</summary>
	public static class Serialize
	{
		public static string BrushToString(Brush brush)
		{
			Color color = ((SolidColorBrush)brush).Color;
			return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
		}

		public static Brush StringToBrush(string text)
		{
			uint argb = Convert.ToUInt32(text.TrimStart('#'), 16);
			return new SolidColorBrush(new Color((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryOrderAttribute : Attribute
	{
		/// <summary>
		/// Category and order are dropped in this stub; in NinjaTrader they set the order of the
		/// property grid's categories.
		/// </summary>
		public CategoryOrderAttribute(string category, int order) { }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyEditorAttribute : Attribute
	{
		public PropertyEditorAttribute(string editorKey) { }
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification { Right }
}

namespace NinjaTrader.NinjaScript
{
	public enum State { SetDefaults, DataLoaded }

	public enum Calculate { OnBarClose }

	/// <summary>One value a bar, read and written by bars ago (0 is the current bar).</summary>
	public class Series<T>
	{
		readonly List<T> values = new List<T>();

		public T this[int barsAgo]
		{
			get { return values[values.Count - 1 - barsAgo]; }
			set { values[values.Count - 1 - barsAgo] = value; }
		}

		internal void Add(T value) => values.Add(value);
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	public abstract class Indicator
	{
		public string Description { get; set; }
		public string Name { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public bool DisplayInDataBox { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool DrawHorizontalGridLines { get; set; }
		public bool DrawVerticalGridLines { get; set; }
		public bool PaintPriceMarkers { get; set; }
		public Gui.Chart.ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public bool IsAutoScale { get; set; }
		public bool ArePlotsConfigurable { get; set; }

		public State State { get; private set; }
		public int CurrentBar { get; private set; } = -1;
		public List<Plot> Plots { get; } = new List<Plot>();
		public List<Series<double>> Values { get; } = new List<Series<double>>();
		public Series<DateTime> Time { get; } = new Series<DateTime>();
		public Series<double> High { get; } = new Series<double>();
		public Series<double> Low { get; } = new Series<double>();
		/// <summary>The lines drawn on the chart, by tag.</summary>
		public Dictionary<string, Line> DrawObjects { get; } = new Dictionary<string, Line>();

		protected virtual void OnStateChange() { }

		protected virtual void OnBarUpdate() { }

		/// <summary>The host moves the script to a new state.</summary>
		public void SetState(State state)
		{
			State = state;
			OnStateChange();
		}

		/// <summary>The host hands the script one bar; a plot value not set on it reads NaN.</summary>
		public void AddBar(DateTime time, double high, double low)
		{
			Time.Add(time);
			High.Add(high);
			Low.Add(low);
			foreach (Series<double> series in Values)
				series.Add(double.NaN);
			CurrentBar++;
			OnBarUpdate();
		}

		protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Plots.Add(new Plot(stroke, plotStyle, name));
			Values.Add(new Series<double>());
		}

		/// <summary>NinjaTrader's vendor licence check. Its server can't be reached from here: always refused.</summary>
		protected void VendorLicense(string vendorName, string productName, string url, string email)
		{
			throw new InvalidOperationException($"{productName}: the vendor licence could not be verified; contact {vendorName} at {email} or {url}.");
		}
	}
}

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class PriceLevel { }

	public record Line(string Tag, DateTime StartTime, double StartY, DateTime EndTime, double EndY, Stroke Stroke);

	public static class Draw
	{
		/// <summary>
		/// isAutoScale is ignored in this stub; in NinjaTrader it lets the line take part in the
		/// chart's automatic scaling.
		/// </summary>
		public static Line Line(Indicators.Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, DashStyleHelper dashStyle, int width)
		{
			return owner.DrawObjects[tag] = new Line(tag, startTime, startY, endTime, endY, new Stroke(brush, dashStyle, width));
		}
	}
}
