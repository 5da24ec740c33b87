// The host's part of putting BravaDor on a chart, as NinjaTrader 8 does it, and no more.
using System;
using System.Globalization;
using System.IO;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

public static class BravaDorChart
{
	public static int Main()
	{
		BravaDor bravaDor = new BravaDor();
		try
		{
			// A refusal here, such as the licence check's, ends the run with exit code 1 and its
			// message on standard error.
			bravaDor.SetState(State.SetDefaults);
		}
		catch (InvalidOperationException refusal)
		{
			Console.Error.WriteLine(refusal.Message);
			return 1;
		}
		Run(bravaDor, Console.In);
		return 0;
	}

	/// <summary>Loads the data, hands BravaDor one bar a line (yyyy-MM-dd HH:mm,high,low) and prints its plots, then the lines drawn.</summary>
	public static void Run(BravaDor bravaDor, TextReader bars)
	{
		bravaDor.SetState(State.DataLoaded);
		string line;
		while ((line = bars.ReadLine()) != null)
		{
			// A blank or short line, or a field off the format, throws.
			string[] fields = line.Split(',');
			bravaDor.AddBar(DateTime.ParseExact(fields[0], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
				double.Parse(fields[1], CultureInfo.InvariantCulture), double.Parse(fields[2], CultureInfo.InvariantCulture));
			Console.WriteLine(fields[0] + Value(" PriorHigh ", bravaDor.PriorHigh[0]) + Value(" PriorLow ", bravaDor.PriorLow[0]) + Value(" Median ", bravaDor.Median[0]));
		}
		// Each tag prints once, as last drawn.
		foreach (Line drawn in bravaDor.DrawObjects.Values)
			Console.WriteLine(FormattableString.Invariant($"{drawn.Tag} {drawn.StartTime:yyyy-MM-dd HH:mm} {drawn.StartY} {drawn.EndTime:yyyy-MM-dd HH:mm} {drawn.EndY}"));
	}

	// A plot value not set on the bar is left out.
	static string Value(string name, double value) => double.IsNaN(value) ? "" : name + value.ToString(CultureInfo.InvariantCulture);
}
