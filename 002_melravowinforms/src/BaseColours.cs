/*
 * Fixed, fully opaque Luna colours, grouped by the element they paint, most as begin, mid and end
 * stops of a gradient. Color is not a compile-time constant type, so these are static readonly
 * fields rather than const.
 */
using System.Drawing;

namespace melravo.winforms
{
	/// <summary>
	/// The Luna (blue) palette that LunaColourTable and CRichEdit draw with.
	/// </summary>
	public static class BaseColours
	{
		/// <summary>
		/// FromArgb with three arguments sets alpha to 255.
		/// </summary>
		public static readonly Color nControlBorder = Color.FromArgb(127, 157, 185);

		/// <summary>
		/// The panel gradient runs from near white to a deeper blue.
		/// </summary>
		public static readonly Color nPanel_gradStart = Color.FromArgb(227, 239, 255);
		public static readonly Color nPanel_gradMid = Color.FromArgb(203, 225, 252);
		public static readonly Color nPanel_gradEnd = Color.FromArgb(123, 164, 224);

		/// <summary>
		/// The checked gradient darkens from light gold to orange.
		/// </summary>
		public static readonly Color nButtonChecked_GradBegin = Color.FromArgb(255, 223, 154);
		public static readonly Color nButtonChecked_GradMid = Color.FromArgb(255, 195, 116);
		public static readonly Color nButtonChecked_GradEnd = Color.FromArgb(255, 166, 76);

		public static readonly Color nButton_StateChanged_Border = Color.FromArgb(0, 0, 128);

		/// <summary>
		/// The mouse-down gradient runs the other way, from deep orange to light gold. Its end is
		/// the same colour as nButtonChecked_GradBegin, so changing one leaves the two out of step.
		/// </summary>
		public static readonly Color nButtonMouseDown_GradBegin = Color.FromArgb(254, 128, 62);
		public static readonly Color nButtonMouseDown_GradMid = Color.FromArgb(255, 177, 109);
		public static readonly Color nButtonMouseDown_GradEnd = Color.FromArgb(255, 223, 154);

		/// <summary>
		/// The hover gradient is the palest of the three button states.
		/// </summary>
		public static readonly Color nButtonHover_GradBegin = Color.FromArgb(255, 255, 222);
		public static readonly Color nButtonHover_GradMid = Color.FromArgb(255, 225, 172);
		public static readonly Color nButtonHover_GradEnd = Color.FromArgb(255, 203, 136);

		public static readonly Color nMenuBorder = Color.FromArgb(0, 45, 150);
		public static readonly Color nMenuItemSelected = Color.FromArgb(255, 238, 194);
		public static readonly Color nMenustrip_Background_Begin = Color.FromArgb(158, 190, 245);
		public static readonly Color nMenustrip_Background_End = Color.FromArgb(196, 218, 250);

		/// <summary>
		/// The separator colours pair a dark line with a light one.
		/// </summary>
		public static readonly Color nSeparatorDark = Color.FromArgb(106, 140, 203);
		public static readonly Color nSeparatorLight = Color.FromArgb(241, 249, 255);
	}
}
