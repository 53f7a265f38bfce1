/*
 * Drives the update wizard through its progress page on the shared UI thread, reading and patching
 * private members through reflection. RunUpdate hooks a recorder in front of the form's own
 * progress handler, clicks Next until the update starts, then pumps messages until the run and its
 * BackgroundWorker have ended. Each test builds a fresh Installation first, so the current
 * directory and program state match a new start. The tests then check the page labels, the backup
 * and payload files, the ngen lines written to descriptor 1 and the restart request written to
 * descriptor 2. One test also checks that the installation is left as it was when ngen.exe is
 * missing and the user declines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using UpdatePackage.Properties;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// The update run on the progress page and the restart request after it.
  /// </summary>
  public class UpdateRunTests
  {
    private static readonly string[] NGenItems = { "DorroLin.exe", "LanteRa.Common.dll", "LanteRa61.exe" };
    private static readonly string[] Payload = { "ReadMe_SP3.txt", "ServicePack.xml", "Help/ReleaseNotes_SP3.txt" };

    /// <summary>
    /// Clicks Next until the update starts, then waits for its end. Returns the progress values
    /// that the run reported, recorded before the form hands each to the bar.
    /// </summary>
    private static List<int> RunUpdate(UpdateWizardForm form)
    {
      List<int> values = new List<int>();
      BackgroundWorker worker = Ui.Get<BackgroundWorker>(form, "m_backgroundWorker");
      // Reads the backing delegate of BackgroundWorker.ProgressChanged; Delegate.Combine with the
      // recorder first makes it run before the form's handler, and if no handler is attached yet
      // the result is just the recorder.
      FieldInfo handlers = typeof(BackgroundWorker).GetField("ProgressChanged", BindingFlags.NonPublic | BindingFlags.Instance);
      ProgressChangedEventHandler record = (sender, e) => values.Add(((ProgressData)e.UserState).ProgressValue);
      handlers.SetValue(worker, Delegate.Combine(record, (Delegate)handlers.GetValue(worker)));

      Button next = Ui.Get<Button>(form, "m_btnNext");
      // Each click moves on one page, and the loop stops at the click that starts the update; the
      // 100 ms pump lets each page change take effect before the flag is read again.
      while (!Ui.Get<bool>(form, "m_UpdateStarted"))
      {
        next.PerformClick();
        Ui.Pump(100);
      }
      // Both conditions are needed: the flag can be set while the worker still reports busy, and
      // the later assertions read labels the completion code writes.
      Ui.PumpUntil(() => Ui.Get<bool>(form, "m_UpdateFinished") && !worker.IsBusy);
      // One more pump handles messages queued as the run ended, before the caller reads the page.
      Ui.Pump();
      return values;
    }

    private static object Progress(UpdateWizardForm form)
    {
      return Ui.Get<object>(form, "m_UpdateProgressPageUC");
    }

    [Fact]
    public void UpdateWithBackupRunsEveryStepAndRequestsTheRestart()
    {
      using (Installation installation = new Installation())
      {
        MessageBoxes boxes = null;
        UpdateWizardForm wizard = null;
        string[] result = null;
        List<int> progress = null;
        int maximum = 0;
        string restartRequest = null;
        // Descriptor 1 collects the ngen output, and descriptor 2 collects the restart request.
        // Every message box is answered Yes, and the callback gets each visible non-message-box
        // form on every timer tick.
        string ngenOutput = Native.Capture(1, () => restartRequest = Native.Capture(2, () =>
          boxes = StartupTests.RunMain("en-US", text => DialogResult.Yes, form =>
          {
            // The timer keeps calling back while RunUpdate pumps messages inside this callback, so
            // wizard is set before the run and later calls return at once.
            if (null != wizard)
              return;
            wizard = form;
            progress = RunUpdate(form);
            object page = Progress(form);
            maximum = Ui.Get<CustomProgressBar>(page, "m_pbarUpdateProgress").Maximum;
            result = new[] { Ui.Text(page, "m_lblUpdatingTheSoftware"), Ui.Text(page, "m_lblUpdateProgressPercentage"), Ui.Text(page, "m_lblCurrentFileInProgressValue"),
                             Ui.Text(page, "m_lblCreatingBackup"), Ui.Text(page, "m_lblCopyingNewFiles"), Ui.Text(page, "m_lblFinalizingUpdate") };
            // After the wizard closes, the only message box expected is the restart question,
            // checked below.
            Ui.Get<Button>(form, "m_btnCancel").PerformClick();
          })));

        // Each step moved the bar on by one, up to its Maximum and not beyond.
        Assert.Equal(Enumerable.Range(0, maximum + 1), progress.Distinct());
        // The file label is reset to "- - -" after a successful run.
        Assert.Equal(new[] { UpdateWizardFormResources.strUpdateFinishedSuccess_en, "100%", "- - -",
                             UpdateWizardFormResources.strCreatingBackupSuccess_en, UpdateWizardFormResources.strCopyingNewFilesSuccess_en,
                             UpdateWizardFormResources.strFinalizingUpdateSuccess_en }, result);
        string backup = UpdateConfiguration.BackupDirectory;
        Assert.True(File.Exists(Path.Combine(backup, "Program", "DorroLin.exe")));
        Assert.True(File.Exists(Path.Combine(backup, "Program", "Samples", "Demo", "Demo.txt")));
        Assert.True(File.Exists(Path.Combine(backup, "Config", "Config", "Station1.CFGX")));
        Assert.All(Payload, file => Assert.True(File.Exists(Path.Combine(installation.Dir, file)), file));
        Assert.False(Directory.Exists(Path.Combine(installation.Dir, "_Temp_")));
        // Each line reads "Installing assembly <path> (…)". The text before " (" must name the
        // three items in order, with their paths under the installation.
        Assert.Equal(NGenItems.Select(file => "Installing assembly " + Path.Combine(installation.Dir, file)),
                     ngenOutput.Split('\n').Where(line => line.StartsWith("Installing")).Select(line => line.Substring(0, line.IndexOf(" ("))));
        Assert.Equal(new[] { UpdateWizardFormResources.strRestartSystemQuestion_en }, boxes.Texts);
        Assert.Contains("ExitWindowsEx: flags 0x00000002, reason 0x80040001", restartRequest);
      }
    }

    [Fact]
    public void AFailingStepShowsItsErrorAndEndsTheUpdate()
    {
      using (Installation installation = new Installation())
      {
        // A file where the payload has a folder: the folder cannot be created.
        Directory.Delete(Path.Combine(installation.Dir, "Help"), true);
        File.WriteAllText(Path.Combine(installation.Dir, "Help"), "a file");

        Ui.Run(() =>
        {
          UpdateWizardForm form = BackupPageTests.OpenBackupPage();
          // Declining the backup makes the backup step report Skipped.
          Ui.Get<RadioButton>(Ui.Get<object>(form, "m_CreateBackupPageUC"), "m_radBackupNo").PerformClick();
          RunUpdate(form);
          object page = Progress(form);

          Assert.Equal(UpdateWizardFormResources.strCreatingBackupSkipped_en, Ui.Text(page, "m_lblCreatingBackup"));
          Assert.Equal(UpdateWizardFormResources.strCopyingNewFilesFailed_en, Ui.Text(page, "m_lblCopyingNewFiles"));
          Assert.Equal(UpdateProgressPageResources.strFinalizeUpdate_en, Ui.Text(page, "m_lblFinalizingUpdate"));
          // The current-file label keeps the path that failed, which contains "Help".
          Assert.Contains("Help", Ui.Text(page, "m_lblCurrentFileInProgressValue"));
          Assert.Equal(UpdateWizardFormResources.strUpdateFinishedError_en, Ui.Text(page, "m_lblUpdatingTheSoftware"));
          Assert.False(Directory.Exists(Path.Combine(installation.Dir, "_Temp_")));
          // A failed run must not ask for a restart.
          Assert.False(Globals.m_AskForSystemRestart);
          Assert.True(Ui.Get<Button>(form, "m_btnCancel").Enabled);
          form.Close();
        });
      }
    }

    [Fact]
    public void TheWizardCannotBeClosedWhileTheUpdateRuns()
    {
      using (new Installation())
      {
        Ui.Run(() =>
        {
          UpdateWizardForm form = BackupPageTests.OpenBackupPage();
          Button next = Ui.Get<Button>(form, "m_btnNext");
          next.PerformClick();
          Ui.Pump();
          // This click on the last page starts the update, and the assertions below run without
          // pumping, while the worker is still busy.
          next.PerformClick();

          Assert.True(Ui.Get<bool>(form, "m_UpdateStarted"));
          Assert.False(Ui.Get<bool>(form, "m_UpdateFinished"));
          Assert.False(Ui.Get<Button>(form, "m_btnCancel").Enabled);
          // Close is refused during the run, so the form stays visible.
          form.Close();
          Ui.Pump();
          Assert.True(form.Visible);

          // Once the run has ended, the same Close succeeds.
          Ui.PumpUntil(() => Ui.Get<bool>(form, "m_UpdateFinished"));
          form.Close();
          Ui.Pump();
          Assert.False(form.Visible);
        });
      }
    }

    [Fact]
    public void WithoutNgenTheUserMayStopBeforeTheInstallationIsTouched()
    {
      using (Installation installation = new Installation())
      {
        // Every entry of the installation is recorded, so the later comparison shows that nothing
        // was created, removed or renamed.
        string[] before = Directory.GetFileSystemEntries(installation.Dir, "*", SearchOption.AllDirectories);
        Installation.WithoutNgen(() => Ui.Run(() =>
        {
          UpdateWizardForm form = BackupPageTests.OpenBackupPage();
          // Answering No to the missing-ngen question ends the update before any file is touched.
          using (MessageBoxes boxes = new MessageBoxes(text => DialogResult.No))
          {
            Button next = Ui.Get<Button>(form, "m_btnNext");
            next.PerformClick();
            Ui.Pump();
            next.PerformClick();
            Ui.Pump();

            Assert.Equal(new[] { UpdateWizardFormResources.strNGenNotFound_en }, boxes.Texts);
          }
          Assert.True(Ui.Get<bool>(form, "m_UpdateFinished"));
          Assert.True(Ui.Get<Button>(form, "m_btnCancel").Enabled);
          form.Close();
        }));

        Assert.Equal(before, Directory.GetFileSystemEntries(installation.Dir, "*", SearchOption.AllDirectories));
      }
    }
  }
}
