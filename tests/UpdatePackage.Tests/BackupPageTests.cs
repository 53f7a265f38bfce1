/*
 * Takes the wizard to the backup page on a test installation and checks what that page decides:
 * the backup folder it names, the program and configuration files it lists, the space it needs and
 * finds, and how Next follows the Yes/No choice and the free space. The values are read from the
 * shared UpdateConfiguration, which the pages fill as the wizard moves on.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// The backup page.
  /// </summary>
  public class BackupPageTests
  {
    /// <summary>
    /// Goes one page past the directory page, so it only reaches the backup page when the directory
    /// page accepts the installation and enables Next.
    /// </summary>
    internal static UpdateWizardForm OpenBackupPage()
    {
      UpdateWizardForm form = DirectoryPageTests.OpenDirectoryPage();
      Ui.Get<Button>(form, "m_btnNext").PerformClick();
      Ui.Pump();
      return form;
    }

    [Fact]
    public void BackupPageNamesItsFolderAndCountsTheInstallationAndConfigurationFiles()
    {
      using (Installation installation = new Installation())
      {
        // An earlier backup is left out of the new one.
        string earlier = Path.Combine(installation.Dir, "LanteRa6.1", "6.1.4_2026-01-01_10-00-00", "Program");
        // This earlier backup lies inside the installation folder, under LanteRa6.1, so a plain
        // walk of the folder would pick up its DorroLin.exe; the expected program list below has
        // no such file.
        Directory.CreateDirectory(earlier);
        File.WriteAllText(Path.Combine(earlier, "DorroLin.exe"), "old");

        Ui.Run(() =>
        {
          UpdateWizardForm form = OpenBackupPage();
          object page = Ui.Get<object>(form, "m_CreateBackupPageUC");
          // The folder is the installation folder, then LanteRa6.1, then the installed version
          // 6.1.5 joined to the start time in the form _yyyy-MM-dd_HH-mm-ss.
          // dtUpdateWizardWasCalled is taken once, so the value matches for the whole run.
          string expectedDir = Path.Combine(installation.Dir, "LanteRa6.1", "6.1.5" + UpdateConfiguration.dtUpdateWizardWasCalled.ToString("_yyyy-MM-dd_HH-mm-ss"));

          Assert.Equal(expectedDir, UpdateConfiguration.BackupDirectory);
          Assert.Equal(expectedDir, Ui.Text(page, "m_lblBackupDirectoryValue"));
          string[] program = { "DorroLin.exe", "Help/LanteRa.txt", "LanteRa.Common.dll", "LanteRa61.exe", "Samples/Demo/Demo.txt", "Tools/InstallationFinalizer/InstallationFinalizer.exe" };
          // Both sides are sorted, so the order in which the folders are walked does not matter;
          // the configuration list below is compared in its given order.
          Assert.Equal(program.Select(f => Path.Combine(installation.Dir, f)).OrderBy(f => f),
                       UpdateConfiguration.alFilesToBackupFromNcInstallDir.Cast<string>().OrderBy(f => f));
          Assert.Equal(new[] { "Default.CFGX", "Station1.CFGX" }.Select(f => Path.Combine(Installation.ConfigDir, f)),
                       UpdateConfiguration.alFilesToBackupFromNcConfigDir.Cast<string>());
          Assert.Equal("about 1 MB", Ui.Text(page, "m_lblSpaceNeededValue"));
          // The free space depends on the machine, so only its form is checked: a whole number
          // with no leading zero, followed by MB.
          Assert.Matches("^[1-9][0-9]* MB$", Ui.Text(page, "m_lblSpaceAvailableValue"));
          Assert.True(Ui.Get<Button>(form, "m_btnNext").Enabled);

          // "No": its own explanation, the backup figures greyed, and no backup in the update.
          Ui.Get<RadioButton>(page, "m_radBackupNo").PerformClick();
          Ui.Pump();
          Assert.Equal(Properties.CreateBackupPageResources.strBackupNo_en, Ui.Text(page, "m_lblAboutOptionValue"));
          Assert.False(Ui.Get<Control>(page, "m_lblBackupDirectoryValue").Enabled);
          Ui.Get<Button>(form, "m_btnNext").PerformClick();
          Ui.Pump();
          // With No chosen, CreateBackup is expected to be false once Next has been pressed.
          Assert.False(UpdateConfiguration.CreateBackup);
          form.Close();
        });
      }
    }

    [Fact]
    public void BackupPageDisablesNextWhenTheSpaceIsShort()
    {
      using (Installation installation = new Installation())
      {
        // A sparse file larger than any free space here.
        using (FileStream huge = File.Create(Path.Combine(installation.Dir, "Huge.dat")))
          huge.SetLength(1L << 42);

        // The file set up above is 1L << 42 bytes, 4 TiB (4,398,046,511,104 bytes). SetLength
        // grows it without writing any data, so it takes next to no disk space yet makes the
        // backup larger than the free space.
        Ui.Run(() =>
        {
          UpdateWizardForm form = OpenBackupPage();

          Assert.False(Ui.Get<Button>(form, "m_btnNext").Enabled);

          // Without a backup the space does not matter.
          Ui.Get<RadioButton>(Ui.Get<object>(form, "m_CreateBackupPageUC"), "m_radBackupNo").PerformClick();
          Ui.Pump();
          Assert.True(Ui.Get<Button>(form, "m_btnNext").Enabled);
          form.Close();
        });
      }
    }
  }
}
