using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// Program.Main: the wizard language and the start-up checks.
  /// </summary>
  public class StartupTests
  {
    /// <summary>
    /// Runs Program.Main on a UI thread with the given UI culture and answers its message boxes.
    /// The wizard, when it opens, is handed to drive; without drive it is closed at once and its
    /// Next caption recorded as "wizard: ...".
    /// </summary>
    internal static MessageBoxes RunMain(string culture, Func<string, DialogResult> answer, Action<UpdateWizardForm> drive = null)
    {
      MessageBoxes boxes = null;
      Ui.Run(() =>
      {
        CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        boxes = new MessageBoxes(answer);
        boxes.OnForm = form =>
        {
          UpdateWizardForm wizard = form as UpdateWizardForm;
          if (null == wizard)
            return;
          if (null == drive)
          {
            boxes.Texts.Add("wizard: " + Ui.Text(wizard, "m_btnNext"));
            wizard.Close();
          }
          else
          {
            drive(wizard);
          }
        };
        try { Ui.Call(typeof(Program), "Main", new object[] { new string[0] }); }
        finally
        {
          boxes.Dispose();
          Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
      });
      return boxes;
    }

    [Theory]
    [InlineData("de-DE", "wizard: Weiter >")]
    [InlineData("en-US", "wizard: Next >")]
    public void MainOpensTheWizardInTheUiCulturesLanguage(string culture, string expected)
    {
      using (new Installation())
      {
        MessageBoxes boxes = RunMain(culture, text => DialogResult.OK);

        Assert.Equal(new[] { expected }, boxes.Texts);
      }
    }

    [Theory]
    [InlineData("second copy")]
    [InlineData("old system")]
    [InlineData("no administrator")]
    public void MainRefusesToStart(string refusal)
    {
      using (new Installation())
      {
        MessageBoxes boxes = null;
        string expected = null;
        switch (refusal)
        {
          case "second copy":
            // The mutex is held by the copy that runs; the message is in the wizard language.
            using (Mutex running = new Mutex(true, @"Global\DorroLin"))
            {
              boxes = RunMain("de-DE", text => DialogResult.OK);
              running.ReleaseMutex();
            }
            expected = Properties.UpdateWizardFormResources.strCloseLanteRa_de;
            break;

          case "old system":
            // Windows Vista (6.0) is not supported; the platform stays Unix for Mono's own use.
            FieldInfo os = typeof(Environment).GetField("os", BindingFlags.NonPublic | BindingFlags.Static);
            os.SetValue(null, new OperatingSystem(PlatformID.Unix, new Version(6, 0)));
            try { boxes = RunMain("en-US", text => DialogResult.OK); }
            finally { os.SetValue(null, null); }
            expected = Properties.UpdateWizardFormResources.strNotSupportedOperatingSystemVersion_en;
            break;

          case "no administrator":
            Native.AsNobody(() => boxes = RunMain("en-US", text => DialogResult.OK));
            expected = Properties.UpdateWizardFormResources.strNotAdminUser_en + "\r\n\r\n" + Properties.UpdateWizardFormResources.strRunAsAdminVistaOrHigher_en;
            break;
        }

        Assert.Equal(new[] { expected }, boxes.Texts);
        Assert.Equal(new[] { "UpdatePackage.exe" }, boxes.Captions);
        // The refused start leaves the mutex free: the next start opens the wizard.
        Assert.Equal(new[] { "wizard: Next >" }, RunMain("en-US", text => DialogResult.OK).Texts);
      }
    }
  }
}
