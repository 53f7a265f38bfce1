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

      e.Graphics.MeasureString(strText, Font, e.MarginBounds.Size, StringFormat.GenericDefault, out charactersFitted, out linesFilled);
      e.Graphics.DrawString(strText.Substring(0, charactersFitted), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericDefault);

      return charFrom + charactersFitted;
    }
  }
}
