// Stand-in for WPF's colour types (System.Windows.Media), which do not run here: solid colour brushes only.
namespace System.Windows.Media
{
	public readonly record struct Color(byte A, byte R, byte G, byte B);

	/// <summary>
	/// Compared by value, unlike WPF brushes.
	/// </summary>
	public abstract record Brush;

	public sealed record SolidColorBrush(Color Color) : Brush;

	public static class Brushes
	{
		public static Brush Firebrick { get; } = Solid(0xB2, 0x22, 0x22);
		public static Brush LawnGreen { get; } = Solid(0x7C, 0xFC, 0x00);
		public static Brush Wheat { get; } = Solid(0xF5, 0xDE, 0xB3);
		public static Brush Red { get; } = Solid(0xFF, 0x00, 0x00);
		public static Brush Yellow { get; } = Solid(0xFF, 0xFF, 0x00);

		static Brush Solid(byte r, byte g, byte b) => new SolidColorBrush(new Color(0xFF, r, g, b));
	}
}
