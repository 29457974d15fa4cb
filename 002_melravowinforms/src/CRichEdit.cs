/*
 * Rich text box that suppresses its native border and instead draws a border in BorderColour
 * through Rendering.DrawControlBorder after each paint message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melravo.winforms
{
	public class CRichEdit : RichTextBox
	{
		private Color _BorderColour = BaseColours.nControlBorder;

		public CRichEdit()
		{
			this.BorderStyle = BorderStyle.None;
		}

		protected override void OnBorderStyleChanged(System.EventArgs e)
		{
			// Reasserting None here overrides any later assignment, so the native border never
			// returns.
			this.BorderStyle = BorderStyle.None;
		}

		public Color BorderColour
		{
			get { return _BorderColour; }
			set
			{
				_BorderColour = value;
				this.Invalidate();
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);

			// Redraws the border after a paint or non-client paint message
			if ( m.Msg == 15 || m.Msg == 133 )
			{
				Rendering.DrawControlBorder(this, _BorderColour);
			}
		}
		
	}
}
