/*
 * Colour table for ToolStripProfessionalRenderer that replaces its default colours with fields
 * from BaseColours, and is the table CContextMenu gives its renderer. The renderer asks the table
 * for a colour whenever it draws that part, so each override just returns the matching BaseColours
 * field. Several surfaces share one source: the image margin and tool strip use the panel
 * gradient, and the button and menu item borders use nButton_StateChanged_Border.
 */
using System.Drawing;
using System.Windows.Forms; 

namespace melravo.winforms
{
	public class LunaColourTable : ProfessionalColorTable
	{
		/// <summary>
		/// The image margin shares the three panel gradient stops with the tool strip background,
		/// so both read as one surface.
		/// </summary>
		public override Color ImageMarginGradientBegin
		{
			get
			{
				return BaseColours.nPanel_gradStart;
			}
		}

		public override Color ImageMarginGradientMiddle
		{
			get
			{
				return BaseColours.nPanel_gradMid;
			}
		}

		public override Color ImageMarginGradientEnd
		{
			get
			{
				return BaseColours.nPanel_gradEnd;
			}
		}

		public override Color ButtonCheckedGradientBegin
		{
			get
			{
				return BaseColours.nButtonChecked_GradBegin;
			}
		}

		public override Color ButtonCheckedGradientMiddle
		{
			get
			{
				return BaseColours.nButtonChecked_GradMid;
			}
		}

		public override Color ButtonCheckedGradientEnd
		{
			get
			{
				return BaseColours.nButtonChecked_GradEnd;
			}
		}

		/// <summary>
		/// Pressed, checked, selected and menu item borders all read nButton_StateChanged_Border,
		/// so changing that one field recolours every highlighted edge.
		/// </summary>
		public override Color ButtonPressedBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;		
			}
		}
		public override Color ButtonPressedGradientBegin
		{
			get
			{
				return BaseColours.nButtonMouseDown_GradBegin;
			}
		}

		public override Color ButtonPressedGradientMiddle
		{
			get
			{
				return BaseColours.nButtonMouseDown_GradMid;
			}
		}

		public override Color ButtonPressedGradientEnd
		{
			get
			{
				return BaseColours.nButtonMouseDown_GradEnd;
			}
		}

		public override Color ButtonCheckedHighlightBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;
			}
		}
		
		public override Color ButtonPressedHighlightBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;
			}
		}

		public override Color ButtonSelectedBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;
			}
		}

		public override Color ButtonSelectedHighlightBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;
			}
		}

		/// <summary>
		/// Hovered buttons use the nButtonHover gradient, and selected menu items reuse its begin
		/// and end stops.
		/// </summary>
		public override Color ButtonSelectedGradientBegin
		{
			get
			{
				return BaseColours.nButtonHover_GradBegin;
				
			}
		}

		public override Color ButtonSelectedGradientMiddle
		{
			get
			{
				return BaseColours.nButtonHover_GradMid;
			}
		}

		public override Color ButtonSelectedGradientEnd
		{
			get
			{
				return BaseColours.nButtonHover_GradEnd;
			}
		}


		/// <summary>
		/// The base table has no middle stop for menu item selection, so nButtonHover_GradMid is
		/// not used for menus.
		/// </summary>
		public override Color MenuItemSelectedGradientBegin
		{
			get
			{
				return BaseColours.nButtonHover_GradBegin;
			}
		}

		public override Color MenuItemSelectedGradientEnd
		{
			get
			{
				return BaseColours.nButtonHover_GradEnd;
			}
		}
		
		public override Color MenuBorder
		{
			get
			{
				return BaseColours.nMenuBorder;
			}
		}
		public override Color MenuItemSelected
		{
			get
			{
				return BaseColours.nMenuItemSelected;
			}
		}

		public override Color MenuItemBorder
		{
			get
			{
				return BaseColours.nButton_StateChanged_Border;
			}
		}
		/// <summary>
		/// The menu strip background uses its own begin and end pair rather than the panel
		/// gradient.
		/// </summary>
		public override Color MenuStripGradientBegin
		{
			get
			{
				return BaseColours.nMenustrip_Background_Begin;
			}
		}
		public override Color MenuStripGradientEnd
		{
			get
			{
				return BaseColours.nMenustrip_Background_End;
			}
		}
		/// <summary>
		/// Separators are drawn with this dark and light colour pair.
		/// </summary>
		public override Color SeparatorDark
		{
			get
			{
				return BaseColours.nSeparatorDark;
			}
		}
		public override Color SeparatorLight
		{
			get
			{
				return BaseColours.nSeparatorLight;
			}
		}

		public override Color ToolStripGradientBegin 
		{
			get
			{
				return BaseColours.nPanel_gradStart;
			}
		}

		public override Color ToolStripGradientMiddle
		{
			get
			{
				return BaseColours.nPanel_gradMid;
			}
		}

		public override Color ToolStripGradientEnd
		{
			get
			{
				return BaseColours.nPanel_gradEnd;
			}
		}

		
		/// <summary>
		/// The content panel gradient has only begin and end stops, so nPanel_gradMid is skipped
		/// here.
		/// </summary>
		public override Color ToolStripContentPanelGradientBegin
		{
			get
			{
				return BaseColours.nPanel_gradStart;
			}
		}

		public override Color ToolStripContentPanelGradientEnd
		{
			get
			{
				return BaseColours.nPanel_gradEnd;
			}
		}
	}

}
