/*
 * Measures the drawn size of a string with GDI+ character-range measurement inside a given layout
 * size; BT holds margin constants.
 */
using System;
using System.Drawing;

using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace melravo.winforms
{
	public class TextUtil
	{
		private TextUtil()
		{
		}

		public static Size GetTextSize( Graphics graphics, string text, Font font, Size size) 
		{
			// Empty text returns Size.Empty without measuring; text must not be null, since Length
			// is read first.
			if( text.Length == 0)
				return Size.Empty;

			StringFormat sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.FitBlackBox;
			RectangleF rectf = new RectangleF( 0, 0, size.Width, size.Height);
			CharacterRange [] characterRanges;
			characterRanges = new CharacterRange [] 
				{
					new CharacterRange( 0,  text.Length)
				};
			Region [] classFirstPassRegions;
			classFirstPassRegions = new Region[1];
			sf.SetMeasurableCharacterRanges(characterRanges);
			classFirstPassRegions = graphics.MeasureCharacterRanges(text, font, rectf, sf);
			// One range in gives one region out; its bounds are rounded to whole pixels, so 40.6
			// by 13.2 becomes 41 by 13.
			Rectangle rect = Rectangle.Round( classFirstPassRegions[0].GetBounds( graphics));
			foreach( Region region in classFirstPassRegions)
				region.Dispose();
			sf.Dispose();
			return new Size( rect.Width, rect.Height );
		}
	}

	// Absolute Text offset and other absolute magic
	public struct BT
	{
		public const Int32 LeftMargin = 7;
		public const Int32 TextMargin = 7;
	}
}
