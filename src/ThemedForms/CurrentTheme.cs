using System.Drawing;

namespace ObveTec.Windows.ThemedForms
{
	/// <summary>
	/// Colours and border sizes shared by the themed controls; a plain light theme.
	/// </summary>
	public static class CurrentTheme
	{
		public static Color BackColour { get; set; } = Color.White;
		public static Color FontColour { get; set; } = Color.FromArgb(32, 32, 32);
		public static Color HoverBackColour { get; set; } = Color.FromArgb(204, 232, 255);
		public static Color HoverFontColour { get; set; } = Color.Black;
		public static Color ActiveBackColour { get; set; } = Color.FromArgb(158, 225, 249);
		public static Color ActiveFontColour { get; set; } = Color.Black;
		public static Color BorderColour { get; set; } = Color.FromArgb(171, 173, 179);
		public static Color HoverBorderColour { get; set; } = Color.FromArgb(0, 120, 215);

		/// <summary>
		/// Width 1 and padding 2 give the designers' Padding(4, 4, 3, 3) in TUserControl.
		/// </summary>
		public static int BorderWidth { get; set; } = 1;
		public static int BorderRadius { get; set; } = 4;
		public static int BorderPadding { get; set; } = 2;
	}
}
