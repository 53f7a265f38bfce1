using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace UpdatePackage
{
  /// <summary>
  /// A RichTextBox that prints its text page by page.
  /// </summary>
  public class RichTextBoxPrintCtrl : RichTextBox
  {
    /// <summary>
    /// Draws the text from charFrom towards charTo inside the page's margins, as much as fits.
    /// </summary>
    /// <returns>The index of the first character that was not printed.</returns>
    public int Print(int charFrom, int charTo, PrintPageEventArgs e)
    {
      string strText = Text.Substring(charFrom, charTo - charFrom);
      int charactersFitted;
      int linesFilled;

      // The margins are in hundredths of an inch. The text is measured and drawn in points, the
      // unit in which Mono's printer graphics measure and draw alike.
      e.Graphics.PageUnit = GraphicsUnit.Point;
      Rectangle margins = e.MarginBounds;
      RectangleF area = new RectangleF(margins.X * 0.72f, margins.Y * 0.72f, margins.Width * 0.72f, margins.Height * 0.72f);

      // Only whole lines count as printed; a line that does not fit goes to the next page.
      using(StringFormat format = new StringFormat(StringFormatFlags.LineLimit))
      {
        e.Graphics.MeasureString(strText, Font, area.Size, format, out charactersFitted, out linesFilled);
        e.Graphics.DrawString(strText.Substring(0, charactersFitted), Font, Brushes.Black, area, format);
      }

      return charFrom + charactersFitted;
    }
  }
}
