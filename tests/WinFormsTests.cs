/*
 * Checks the custom WinForms pieces by what they draw: the context menu's renderer and colour
 * table, the rich edit's self-painted border, the strip gradient from the Luna colour table and
 * text measuring. The border test needs a visible form, because it copies pixels from the screen.
 */
using System.Drawing;
using System.Windows.Forms;
using melravo.winforms;
using Xunit;

public class WinFormsTests
{
    [Fact]
    public void ContextMenuDrawsWithLunaColours()
    {
        using (CContextMenu menu = new CContextMenu())
        {
            // IsType checks the exact type and returns it cast, so the colour table can be read
            // from it.
            ToolStripProfessionalRenderer renderer = Assert.IsType<ToolStripProfessionalRenderer>(menu.Renderer);
            Assert.IsType<LunaColourTable>(renderer.ColorTable);
            Assert.Equal(BaseColours.nMenuBorder, renderer.ColorTable.MenuBorder);
        }
    }

    [Fact]
    public void RichEditDrawsItsBorderInTheColourSet()
    {
        using (Form form = new Form { ClientSize = new Size(200, 120), StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) })
        using (CRichEdit edit = new CRichEdit { Location = new Point(20, 20), Size = new Size(120, 60) })
        {
            form.Controls.Add(edit);
            form.Show();
            // The control forces its border style back to None and paints its own border in
            // BorderColour.
            edit.BorderStyle = BorderStyle.FixedSingle;
            Assert.Equal(BorderStyle.None, edit.BorderStyle);
            edit.BorderColour = Color.FromArgb(255, 0, 0);
            edit.Refresh();
            // DoEvents lets the pending paint run before the screen is copied.
            Application.DoEvents();
            Point origin = edit.PointToScreen(Point.Empty);
            using (Bitmap shot = new Bitmap(edit.Width, edit.Height))
            {
                using (Graphics graphics = Graphics.FromImage(shot))
                    graphics.CopyFromScreen(origin, Point.Empty, shot.Size);
                // The left, right and bottom edges must be red, but the centre must not, so the
                // colour is only a border and not a fill.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(edit.Width - 1, edit.Height / 2).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(edit.Width / 2, edit.Height - 1).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(edit.Width / 2, edit.Height / 2).ToArgb());
            }
            form.Close();
        }
    }

    [Fact]
    public void ToolStripShowsTheLunaTableColours()
    {
        using (ToolStrip strip = new ToolStrip { Renderer = new ToolStripProfessionalRenderer(new LunaColourTable()), Size = new Size(200, 25) })
        using (Bitmap bitmap = new Bitmap(200, 25))
        {
            strip.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 25));
            // The renderer paints the strip's background as a gradient from the table's
            // ToolStripGradientBegin at the top towards its ToolStripGradientEnd at the bottom.
            AssertNear(BaseColours.nPanel_gradStart, bitmap.GetPixel(100, 0), 3);
            // The bottom check samples row 23 and allows 8 per channel, against 3 for the top row.
            AssertNear(BaseColours.nPanel_gradEnd, bitmap.GetPixel(100, 23), 8);
        }
    }

    /// <summary>
    /// Passes when each of the red, green and blue channels is within tolerance of the expected
    /// colour; alpha is not compared.
    /// </summary>
    static void AssertNear(Color expected, Color actual, int tolerance)
    {
        Assert.InRange(actual.R, expected.R - tolerance, expected.R + tolerance);
        Assert.InRange(actual.G, expected.G - tolerance, expected.G + tolerance);
        Assert.InRange(actual.B, expected.B - tolerance, expected.B + tolerance);
    }

    [Fact]
    public void TextSizeGrowsWithTheText()
    {
        using (Bitmap bitmap = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (Font font = new Font(FontFamily.GenericSansSerif, 10))
        {
            Size area = new Size(1000, 100);
            // Empty text measures as Size.Empty.
            Assert.Equal(Size.Empty, TextUtil.GetTextSize(graphics, "", font, area));
            Size word = TextUtil.GetTextSize(graphics, "Word", font, area);
            Assert.True(word.Width > 0 && word.Height > 0);
            // Three words must measure wider than one in the same font and area.
            Assert.True(TextUtil.GetTextSize(graphics, "Word Word Word", font, area).Width > word.Width);
        }
    }
}
