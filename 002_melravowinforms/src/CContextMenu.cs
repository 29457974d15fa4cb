/*
 * Context menu strip drawn by the professional renderer using LunaColourTable colours.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace melravo.winforms
{
	public class CContextMenu : ContextMenuStrip
	{
		public CContextMenu()
		{
			base.Renderer = new ToolStripProfessionalRenderer(new LunaColourTable());

		}
	}
}
