/*
 * Opens the wizard's installation directory page on test installations of several versions and
 * checks the versions and dates it shows. It also checks the error it gives for an installation
 * the update does not fit, and how Browse switches to another installation and renames the backup
 * folder. The messages and values expect an update to 6.1.6 that is meant for installations from
 * 6.1.4 on.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// The installation directory page.
  /// </summary>
  public class DirectoryPageTests
  {
    /// <summary>Opens the wizard and goes on to the directory page.</summary>
    internal static UpdateWizardForm OpenDirectoryPage()
    {
      // Presses Next once on the start page; the directory page then fills UpdateDirectory and its
      // labels for the installation it finds.
      UpdateWizardForm form = WizardTests.Open();
      Ui.Get<Button>(form, "m_btnNext").PerformClick();
      Ui.Pump();
      return form;
    }

    [Fact]
    public void DirectoryPageShowsTheDefaultInstallationAndEnablesNext()
    {
      using (Installation installation = new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = OpenDirectoryPage();
          object page = Ui.Get<object>(form, "m_UpdateDirectoryPageUC");

          // UpdateDirectory ends with a directory separator, so the expected value has one
          // appended.
          Assert.Equal(installation.Dir + Path.DirectorySeparatorChar, UpdateConfiguration.UpdateDirectory);
          Assert.Equal("6.1.5", Ui.Text(page, "m_lblCurrentVersionVersion"));
          // The current version's date is the last write time of DorroLin.exe, formatted
          // yyyy-MM-dd, so it follows the file on disk.
          Assert.Equal(File.GetLastWriteTime(Path.Combine(installation.Dir, "DorroLin.exe")).ToString("yyyy-MM-dd"), Ui.Text(page, "m_lblCurrentVersionDate"));
          Assert.Equal("6.1.6", Ui.Text(page, "m_lblUpdateVersionVersion"));
          Assert.Equal("2026-08-01", Ui.Text(page, "m_lblUpdateVersionDate"));
          Assert.False(Ui.Get<Control>(page, "m_lblError").Visible);
          Assert.True(Ui.Get<Button>(form, "m_btnNext").Enabled);
          form.Close();
        });
      }
    }

    [Theory]
    [InlineData("no folder", "There is no LanteRa install directory found.")]
    [InlineData("no DorroLin.exe", "The LanteRa application file \"Nc.exe\" hasn't been found.")]
    [InlineData("7.0.0", "The current installed version is newer than the update version!")]
    [InlineData("5.9.9", "This update hasn't been provided for the version 6.1.4 !")]
    [InlineData("6.2.0", "This update hasn't been provided for the version 6.1.4 !")]
    [InlineData("6.1.3", "This update hasn't been provided for the version 6.1.4 !")]
    [InlineData("6.1.7", "This update hasn't been provided for the version 6.1.4 !")]
    public void DirectoryPageRefusesAnInstallationTheUpdateIsNotFor(string installed, string error)
    {
      // Only a case that starts with a digit is a version to install. The two word cases build a
      // default 6.1.5 installation and then remove its folder or its DorroLin.exe.
      using (Installation installation = new Installation(Char.IsDigit(installed[0]) ? installed : "6.1.5"))
      {
        if ("no folder" == installed)
          Directory.Delete(installation.Dir, true);
        if ("no DorroLin.exe" == installed)
          File.Delete(Path.Combine(installation.Dir, "DorroLin.exe"));

        Ui.Run(() =>
        {
          UpdateWizardForm form = OpenDirectoryPage();
          object page = Ui.Get<object>(form, "m_UpdateDirectoryPageUC");

          // Each refusal shows its message and icon and keeps Next disabled, so the wizard cannot
          // go on to the backup page.
          Assert.Equal(error, Ui.Text(page, "m_lblError"));
          Assert.True(Ui.Get<Control>(page, "m_lblError").Visible);
          Assert.True(Ui.Get<Control>(page, "m_picError").Visible);
          Assert.False(Ui.Get<Button>(form, "m_btnNext").Enabled);
          form.Close();
        });
      }
    }

    [Theory]
    [InlineData("6.1.5", "6.2.0")] // an update of a newer minor version with a lower build part
    [InlineData("6.2.0", "6.2.0")] // an installation above the minimum with a lower build part
    public void DirectoryPageComparesWholeVersionsWithTheMinimumAndTheUpdate(string installed, string update)
    {
      using (new Installation(installed))
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = WizardTests.Open();
          // The update version is changed after the wizard has loaded and before Next, so the
          // directory page compares against 6.2.0.
          UpdateConfiguration.UpdateVersion = update;
          Ui.Get<Button>(form, "m_btnNext").PerformClick();
          Ui.Pump();

          Assert.False(Ui.Get<Control>(Ui.Get<object>(form, "m_UpdateDirectoryPageUC"), "m_lblError").Visible);
          Assert.True(Ui.Get<Button>(form, "m_btnNext").Enabled);
          form.Close();
        });
      }
    }

    [Fact]
    public void BrowsePicksAnotherInstallationAndTellsTheBackupPage()
    {
      // Two installations exist. The wizard first shows the 6.1.4 one, as the first assertion
      // checks, and Browse switches to the 6.1.5 one.
      using (Installation other = new Installation())
      using (Installation installation = new Installation("6.1.4"))
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = OpenDirectoryPage();
          object page = Ui.Get<object>(form, "m_UpdateDirectoryPageUC");
          Assert.Equal("6.1.4", Ui.Text(page, "m_lblCurrentVersionVersion"));

          // The folder dialog answers with the other installation.
          FolderBrowserDialog dialog = Ui.Get<FolderBrowserDialog>(page, "m_FolderBrowserDialog");
          // While this block lasts, message boxes are answered OK. The modal folder dialog gets
          // the other installation's path and closes with OK, in place of a user's choice.
          using (MessageBoxes boxes = new MessageBoxes(text => DialogResult.OK))
          {
            boxes.OnForm = shown =>
            {
              if (shown.Modal)
              {
                dialog.SelectedPath = other.Dir;
                shown.DialogResult = DialogResult.OK;
              }
            };
            Ui.Get<Button>(page, "m_btnBrowse").PerformClick();
          }
          Ui.Pump();

          Assert.Equal(other.Dir + Path.DirectorySeparatorChar, UpdateConfiguration.UpdateDirectory);
          Assert.Equal("6.1.5", Ui.Text(page, "m_lblCurrentVersionVersion"));
          // The backup folder follows the chosen installation and its version: the other
          // installation's folder, then LanteRa6.1, then 6.1.5_ and the time stamp.
          Assert.StartsWith(Path.Combine(other.Dir, "LanteRa6.1", "6.1.5_"), UpdateConfiguration.BackupDirectory);
          Assert.True(Ui.Get<Button>(form, "m_btnNext").Enabled);
          form.Close();
        });
      }
    }
  }
}
