using System.Drawing;
using System.Windows.Forms;

namespace melravo.winforms
{
	internal static class Rendering
	{
		/// <summary>
		/// Draws a one-pixel border of the colour round the control's edge, over what it painted.
		/// </summary>
		internal static void DrawControlBorder(Control control, Color colour)
		{
			using (Graphics graphics = Graphics.FromHwnd(control.Handle))
			using (Pen pen = new Pen(colour))
			{
				graphics.DrawRectangle(pen, 0, 0, control.Width - 1, control.Height - 1);
			}
		}
	}
}
