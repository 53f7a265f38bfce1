/*
 * Prints the start page's update description through its PrintDocument onto bitmaps instead of a
 * printer. The tests check that the text runs over several pages, that each page ends further on,
 * that the last page ends at the end of the text, and that a second print repeats the same page
 * ends. They also check that the Print button uses the copies chosen in the print dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// Printing the update description from the start page.
  /// </summary>
  public class PrintTests
  {
    /// <summary>
    /// Prints each page onto a bitmap of a letter page at 100 dpi, the printer's page unit, so
    /// that no printer is needed.
    /// </summary>
    private sealed class BitmapPrintController : PrintController
    {
      /// <summary>
      /// Each page's PrintPage handlers draw on the Graphics returned here. At 100 dpi the 850 x
      /// 1100 bitmap is 8.5 x 11 inches, in step with page sizes in hundredths of an inch.
      /// </summary>
      public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
      {
        Bitmap page = new Bitmap(850, 1100);
        page.SetResolution(100, 100);
        return Graphics.FromImage(page);
      }
    }

    [Fact]
    public void TheDescriptionIsPrintedOnAsManyPagesAsItNeedsFromItsFirstCharacter()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = WizardTests.Open();
          StartPageUC start = Ui.Get<StartPageUC>(form, "m_StartPageUC");
          PrintDocument document = Ui.Get<PrintDocument>(start, "m_PrintDocument");
          RichTextBoxPrintCtrl text = Ui.Get<RichTextBoxPrintCtrl>(start, "m_rtbPrint");
          document.PrintController = new BitmapPrintController();
          // Letter at 850 x 1100 with margins of 100 gives MarginBounds of 650 x 900.
          // RichTextBoxPrintCtrl multiplies by 0.72, so the text area is 468 x 648 points, one
          // inch in from each edge.
          document.DefaultPageSettings.PaperSize = new PaperSize("Letter", 850, 1100);
          document.DefaultPageSettings.Margins = new Margins(100, 100, 100, 100);

          // The page ends: where each page stopped, read after the page has been printed.
          List<int> pageEnds = new List<int>();
          // Event handlers run in the order they were added, so this one runs after any handler
          // added earlier.
          document.PrintPage += (sender, e) => pageEnds.Add(Ui.Get<int>(start, "m_LastPrintedChar"));

          document.Print();
          List<int> first = new List<int>(pageEnds);
          pageEnds.Clear();
          document.Print();

          Assert.Equal(UpdateConfiguration.UpdateDescription_en.Length, text.TextLength);
          // At least two pages means the text is split at a page end. The ends must rise strictly,
          // so each page moves on, and the last must equal TextLength, so the whole text is
          // printed.
          Assert.True(first.Count >= 2, "pages: " + first.Count);
          for (int i = 1; i < first.Count; i++)
            Assert.True(first[i - 1] < first[i]);
          Assert.Equal(text.TextLength, first[first.Count - 1]);
          // A second print starts again at the first character.
          Assert.Equal(first, pageEnds);
          form.Close();
        });
      }
    }

    [Fact]
    public void PrintPrintsWithTheSettingsChosenInThePrintDialog()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = WizardTests.Open();
          StartPageUC start = Ui.Get<StartPageUC>(form, "m_StartPageUC");
          PrintDialog dialog = Ui.Get<PrintDialog>(start, "m_PrintDialog");
          PrintDocument document = Ui.Get<PrintDocument>(start, "m_PrintDocument");
          document.PrintController = new BitmapPrintController();
          List<short> copies = new List<short>();
          // Copies is read on every page, so every page is checked against the dialog's count.
          document.PrintPage += (sender, e) => copies.Add(document.PrinterSettings.Copies);
          Assert.True(Ui.Get<Button>(start, "m_btnPrint").Enabled);

          // The dialog is answered with two copies.
          using (MessageBoxes boxes = new MessageBoxes(text => DialogResult.OK))
          {
            boxes.OnForm = shown =>
            {
              if (shown.Modal)
              {
                // Copies is set on the dialog's own PrinterSettings; every page must then show 2
                // in the document's settings, so the dialog's choice has to reach the document.
                dialog.PrinterSettings.Copies = 2;
                shown.DialogResult = DialogResult.OK;
              }
            };
            Ui.Get<Button>(start, "m_btnPrint").PerformClick();
            Ui.Pump();
            // No message box may appear while printing.
            Assert.Empty(boxes.Texts);
          }
          Assert.NotEmpty(copies);
          Assert.All(copies, count => Assert.Equal(2, count));
          form.Close();
        });
      }
    }
  }
}
