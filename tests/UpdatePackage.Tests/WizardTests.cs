/*
 * Opens the update wizard the way Program.Main does, inside a fresh Installation so that the
 * version and folder the pages read come from the test installation. The tests check that the
 * start page shows the text from the embedded XML, that the language box relabels every page and
 * button, and that Next, Back and Cancel move between pages by index. Each test runs on the shared
 * UI thread and closes its form itself.
 */
using System.Windows.Forms;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// The wizard as Program.Main opens it: start page, language switch and navigation.
  /// </summary>
  public class WizardTests
  {
    /// <summary>
    /// LocalizationHelper is set up before the form is built so that its labels start in the
    /// current wizard language. The pump lets Show finish loading and laying out the first page.
    /// </summary>
    internal static UpdateWizardForm Open()
    {
      LocalizationHelper.Initialize();
      UpdateWizardForm form = new UpdateWizardForm();
      form.Show();
      Ui.Pump();
      return form;
    }

    [Fact]
    public void StartPageShowsTheDescriptionFromTheEmbeddedXml()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = Open();
          StartPageUC start = Ui.Get<StartPageUC>(form, "m_StartPageUC");

          Assert.True(start.Visible);
          Assert.Equal("Welcome to the LanteRa 6.1 software update wizard.", Ui.Text(start, "m_lblWelcome"));
          Assert.StartsWith("LanteRa 6.1 Service Pack 3 (version 6.1.6)", Ui.Text(start, "m_txtUpdateInfo"));
          // The minimum version and the German description are parsed when the wizard opens, not
          // only the English text shown.
          Assert.Equal("6.1.4", UpdateConfiguration.MinimumVersion);
          Assert.StartsWith("LanteRa 6.1 Service Pack 3 (Version 6.1.6)", UpdateConfiguration.UpdateDescription_de);
          form.Close();
        });
      }
    }

    [Fact]
    public void LanguageBoxRelabelsTheWholeWizard()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = Open();
          StartPageUC start = Ui.Get<StartPageUC>(form, "m_StartPageUC");
          ComboBox language = Ui.Get<ComboBox>(start, "m_cboLanguage");

          language.SelectedIndex = 0; // Deutsch
          Ui.Pump();
          Assert.Equal(WizardLanguageInfo.German, LocalizationHelper.WizardLanguage);
          Assert.Equal("Weiter >", Ui.Text(form, "m_btnNext"));
          Assert.Equal("Abbrechen", Ui.Text(form, "m_btnCancel"));
          Assert.Equal("Willkommen zum LanteRa 6.1 Software Update-Wizard.", Ui.Text(start, "m_lblWelcome"));
          Assert.StartsWith("LanteRa 6.1 Service Pack 3 (Version 6.1.6)", Ui.Text(start, "m_txtUpdateInfo"));
          // The pages that are not shown yet are relabelled too, which the three checks on hidden
          // pages prove.
          Assert.Equal("Diese LanteRa-Installation hat die Version:", Ui.Text(Ui.Get<object>(form, "m_UpdateDirectoryPageUC"), "m_lblCurrentVersionLabel"));
          Assert.Equal("Vor der Aktualisierung eine Sicherung anlegen?", Ui.Text(Ui.Get<object>(form, "m_CreateBackupPageUC"), "m_lblCreateBackup"));
          Assert.Equal("Software wird aktualisiert...", Ui.Text(Ui.Get<object>(form, "m_UpdateProgressPageUC"), "m_lblUpdatingTheSoftware"));

          language.SelectedIndex = 1; // English
          Ui.Pump();
          Assert.Equal("Next >", Ui.Text(form, "m_btnNext"));
          Assert.Equal("Create a backup before updating?", Ui.Text(Ui.Get<object>(form, "m_CreateBackupPageUC"), "m_lblCreateBackup"));
          form.Close();
        });
      }
    }

    [Fact]
    public void NextAndBackWalkThePagesAndCancelClosesTheWizard()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = Open();
          Button back = Ui.Get<Button>(form, "m_btnBack");
          Button next = Ui.Get<Button>(form, "m_btnNext");
          string[] pages = { "m_StartPageUC", "m_UpdateDirectoryPageUC", "m_CreateBackupPageUC", "m_UpdateProgressPageUC" };

          Assert.False(back.Visible);
          // Each Next must raise m_CurrentPageIndex by one, show page i and hide page i - 1.
          for (int i = 1; i < pages.Length; i++)
          {
            next.PerformClick();
            Ui.Pump();
            Assert.Equal(i, Ui.Get<int>(form, "m_CurrentPageIndex"));
            Assert.True(Ui.Get<Control>(form, pages[i]).Visible);
            Assert.False(Ui.Get<Control>(form, pages[i - 1]).Visible);
          }
          // On the last page Next turns into the button that starts the update.
          Assert.Equal("Start update", next.Text);

          back.PerformClick();
          Ui.Pump();
          // Back leaves the last page for the backup page and gives Next its usual text again.
          Assert.Equal(2, Ui.Get<int>(form, "m_CurrentPageIndex"));
          Assert.Equal("Next >", next.Text);

          Ui.Get<Button>(form, "m_btnCancel").PerformClick();
          Ui.Pump();
          // Cancel before the update starts hides the wizard.
          Assert.False(form.Visible);
        });
      }
    }
  }
}
