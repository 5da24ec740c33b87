/*
 * Tests drive BravaDor through the same host steps a chart takes: SetDefaults, which the vendor
 * licence check refuses after the plots are added, then DataLoaded and one AddBar a bar. Shared
 * helpers build an indicator at each stage. Each test then reads the plot series by bars ago, the
 * lines left in DrawObjects, or properties set between the two states. The sample sessions fix the
 * expected first-hour range, its median and its extension lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

namespace BravaDorTests
{
	public class BravaDorTests
	{
		// Two sessions with the default market open of 09:30: the first hour runs to 10:30.
		static readonly (string Time, double High, double Low)[] TwoDays =
		{
			("2024-01-02 09:30", 101, 99), ("2024-01-02 10:00", 103, 100), ("2024-01-02 10:30", 102, 97),
			("2024-01-02 11:00", 110, 90), ("2024-01-02 11:30", 111, 89),
			("2024-01-03 09:00", 120, 80), ("2024-01-03 09:30", 105, 104), ("2024-01-03 11:00", 106, 103),
		};

		// NinjaTrader adds BravaDor to a chart; the licence check refuses it in SetDefaults, and each test goes on behind it.
		static BravaDor Added()
		{
			BravaDor bravaDor = new BravaDor();
			// The refusal must carry the vendor's contact details. Catching it here lets each test
			// go on with an instance whose defaults were set before the throw.
			Assert.Contains("register@vendor.example", Assert.Throws<InvalidOperationException>(() => bravaDor.SetState(State.SetDefaults)).Message);
			return bravaDor;
		}

		static BravaDor Loaded(params (string Time, double High, double Low)[] bars)
		{
			BravaDor bravaDor = Added();
			// Settings changed between Added and this call reach the plots, as the settings test
			// shows.
			bravaDor.SetState(State.DataLoaded);
			foreach ((string time, double high, double low) in bars)
				bravaDor.AddBar(DateTime.Parse(time, CultureInfo.InvariantCulture), high, low);
			return bravaDor;
		}

		[Fact]
		public void AddedToAChartItIsRefusedByTheLicenceCheckAfterAddingItsPlots()
		{
			BravaDor bravaDor = Added();
			Assert.Equal(new[] { "PriorHigh", "PriorLow", "Median" }, bravaDor.Plots.Select(plot => plot.Name));
			Assert.Equal(new[] { Brushes.Firebrick, Brushes.LawnGreen, Brushes.Wheat }, bravaDor.Plots.Select(plot => plot.Brush));
			Assert.Equal(new[] { 4, 4, 3 }, bravaDor.Plots.Select(plot => plot.Width));
			Assert.Equal(new[] { DashStyleHelper.Solid, DashStyleHelper.Solid, DashStyleHelper.Dash }, bravaDor.Plots.Select(plot => plot.DashStyleHelper));
			Assert.All(bravaDor.Plots, plot => Assert.Equal(PlotStyle.Dot, plot.PlotStyle));
		}

		[Fact]
		public void InitialBalanceFollowsTheFirstHourHoldsAfterItAndStartsAfreshTheNextDay()
		{
			// On day one, highs 101, 103, 102 and lows 99, 100, 97 give 103 and 97, median 100,
			// held through 11:30. On day two the 09:00 bar before the open is ignored, and the
			// 09:30 bar alone gives 105, 104, 104.5.
			double[][] expected =
			{
				new[] { 101, 99, 100.0 }, new[] { 103, 99, 101.0 }, new[] { 103, 97, 100.0 }, new[] { 103, 97, 100.0 }, new[] { 103, 97, 100.0 },
				new[] { 103, 97, 100.0 }, new[] { 105, 104, 104.5 }, new[] { 105, 104, 104.5 },
			};
			BravaDor bravaDor = Loaded(TwoDays);
			// The expected rows run oldest first while barsAgo 0 is the newest bar, so the index
			// is reversed: barsAgo 0 checks expected[7].
			for (int barsAgo = 0; barsAgo < TwoDays.Length; barsAgo++)
				Assert.Equal(expected[TwoDays.Length - 1 - barsAgo], new[] { bravaDor.PriorHigh[barsAgo], bravaDor.PriorLow[barsAgo], bravaDor.Median[barsAgo] });
		}

		[Fact]
		public void AfterTheFirstHourFourExtensionLinesAreDrawnOnceADay()
		{
			BravaDor bravaDor = Loaded(TwoDays);
			DateTime open = new DateTime(2024, 1, 2, 9, 30, 0);
			// Four lines a day over two days.
			Assert.Equal(8, bravaDor.DrawObjects.Count);
			// Day one's range is 103 - 97 = 6, so the lines sit 1.5 and 3 above 103 and below 97,
			// each running from one hour to twelve hours after the open.
			foreach ((string tag, double price, Brush brush) in new[] { ("IBH253", 104.5, Brushes.Red), ("IBH503", 106, Brushes.Yellow), ("IBH25D3", 95.5, Brushes.Red), ("IBH50D3", 94, Brushes.Yellow) })
			{
				Line line = bravaDor.DrawObjects[tag];
				Assert.Equal((open.AddHours(1), price, open.AddHours(12), price, brush), (line.StartTime, line.StartY, line.EndTime, line.EndY, line.Stroke.Brush));
			}
			// Day two's range is 105 - 104 = 1, so its upper half-range line sits at 105 + 0.5 =
			// 105.5.
			Assert.Equal(105.5, bravaDor.DrawObjects["IBH507"].StartY);
		}

		[Fact]
		public void SettingsReachThePlotsAndMarketOpenMovesTheNextDaysFirstHour()
		{
			BravaDor bravaDor = Added();
			bravaDor.PreviousDayHighColor = Brushes.Yellow;
			bravaDor.PreviousDayLowLineWidth = 0;
			bravaDor.PreviousDayMedianLineStyle = DashStyleHelper.Solid;
			bravaDor.dMarketOpen = new DateTime(2017, 1, 1, 8, 30, 0);
			bravaDor.SetState(State.DataLoaded);
			Assert.Equal(Brushes.Yellow, bravaDor.Plots[0].Brush);
			// A width of 0 shows up as 1 on the plot.
			Assert.Equal(1, bravaDor.Plots[1].Width);
			Assert.Equal(DashStyleHelper.Solid, bravaDor.Plots[2].DashStyleHelper);
			bravaDor.AddBar(new DateTime(2024, 1, 2, 9, 30, 0), 101, 99);
			bravaDor.AddBar(new DateTime(2024, 1, 2, 10, 0, 0), 102, 98);
			// With the open at 08:30, this bar starts day two's first hour, so PriorHigh takes its
			// 105.
			bravaDor.AddBar(new DateTime(2024, 1, 3, 8, 30, 0), 105, 104);
			Assert.Equal(105, bravaDor.PriorHigh[0]);
		}

		[Fact]
		public void SavedColoursComeBackTheSame()
		{
			BravaDor saved = Added(), restored = Added();
			saved.PreviousDayHighColor = Brushes.Yellow;
			saved.PreviousDayLowColor = Brushes.Red;
			saved.pPreviousDayMedianColor = Brushes.Firebrick;
			// The colours pass only through the serialized strings, so getting equal brushes back
			// proves the round trip.
			restored.pPreviousDayHighColorSerialize = saved.pPreviousDayHighColorSerialize;
			restored.pPreviousDayLowColorSerialize = saved.pPreviousDayLowColorSerialize;
			restored.ppPreviousDayMedianColorSerialize = saved.ppPreviousDayMedianColorSerialize;
			Assert.Equal(new[] { Brushes.Yellow, Brushes.Red, Brushes.Firebrick }, new[] { restored.PreviousDayHighColor, restored.PreviousDayLowColor, restored.pPreviousDayMedianColor });
		}

		[Fact]
		public void DisplayHighOffLeavesPriorHighUnset()
		{
			BravaDor bravaDor = Added();
			bravaDor.ShowHigh = false;
			bravaDor.SetState(State.DataLoaded);
			bravaDor.AddBar(new DateTime(2024, 1, 2, 9, 30, 0), 101, 99);
			// AddBar fills every plot with NaN, so a plot the indicator skips stays NaN. The low
			// and median still follow the bar: 99 and (101 + 99) / 2 = 100.
			Assert.True(double.IsNaN(bravaDor.PriorHigh[0]));
			Assert.Equal((99.0, 100.0), (bravaDor.PriorLow[0], bravaDor.Median[0]));
		}
	}
}
