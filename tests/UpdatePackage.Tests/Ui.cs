using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UpdatePackage.Tests
{
  /// <summary>
  /// Runs Windows Forms code on a thread of its own, pumps its messages and reads private members.
  /// </summary>
  internal static class Ui
  {
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    private static readonly System.Collections.Concurrent.BlockingCollection<Action> s_Work = new System.Collections.Concurrent.BlockingCollection<Action>();

    /// <summary>
    /// Runs the body on the one UI thread of the tests: Mono's Windows Forms posts the
    /// BackgroundWorker's events to the thread that first used it.
    /// </summary>
    public static void Run(Action body)
    {
      Exception error = null;
      using (ManualResetEventSlim done = new ManualResetEventSlim())
      {
        s_Work.Add(() =>
        {
          try { body(); }
          catch (Exception ex) { error = ex; }
          finally
          {
            // A failed test leaves no window behind for the next one.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
              form.Dispose();
            done.Set();
          }
        });
        if (!done.Wait(TimeSpan.FromMinutes(3)))
          throw new TimeoutException("The UI thread did not end.");
      }
      if (null != error)
        throw new Exception("UI thread failed: " + error.Message, error);
    }

    static Ui()
    {
      Thread thread = new Thread(() =>
      {
        foreach (Action work in s_Work.GetConsumingEnumerable())
          work();
      });
      thread.IsBackground = true;
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
    }

    /// <summary>Pumps messages until the condition holds.</summary>
    public static void PumpUntil(Func<bool> condition, int timeoutMs = 60000)
    {
      Stopwatch watch = Stopwatch.StartNew();
      while (!condition())
      {
        if (watch.ElapsedMilliseconds > timeoutMs)
          throw new TimeoutException("Condition not met in time.");
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }

    public static void Pump(int ms = 200)
    {
      Stopwatch watch = Stopwatch.StartNew();
      PumpUntil(() => watch.ElapsedMilliseconds >= ms);
    }

    public static T Get<T>(object target, string name)
    {
      Type type = target as Type ?? target.GetType();
      for (; null != type; type = type.BaseType)
      {
        FieldInfo field = type.GetField(name, Members);
        if (null != field)
          return (T)field.GetValue(target is Type ? null : target);
      }
      throw new MissingFieldException(name);
    }

    public static object Call(object target, string name, params object[] args)
    {
      Type type = target as Type ?? target.GetType();
      return type.GetMethod(name, Members).Invoke(target is Type ? null : target, args);
    }

    public static string Text(object form, string control)
    {
      return Get<Control>(form, control).Text;
    }
  }

  /// <summary>
  /// Native side effects of the code under test: what it and its child processes write to a file
  /// descriptor, and the process's user.
  /// </summary>
  internal static class Native
  {
    [DllImport("libc", SetLastError = true)] private static extern int dup(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int dup2(int fd, int fd2);
    [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int setresuid(uint ruid, uint euid, uint suid);

    /// <summary>Returns what is written to the descriptor (1 or 2) while the action runs.</summary>
    public static string Capture(int fd, Action action)
    {
      string file = Path.GetTempFileName();
      int saved = dup(fd);
      using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Write))
      {
        dup2((int)stream.SafeFileHandle.DangerousGetHandle(), fd);
        try { action(); }
        finally { dup2(saved, fd); close(saved); }
      }
      string text = File.ReadAllText(file);
      File.Delete(file);
      return text;
    }

    /// <summary>Runs the action as the user "nobody", who is no administrator.</summary>
    public static void AsNobody(Action action)
    {
      Assert(0 == setresuid(65534, 65534, 0));
      try { action(); }
      finally { Assert(0 == setresuid(0, 0, 0)); }
    }

    private static void Assert(bool condition)
    {
      if (!condition) throw new InvalidOperationException("setresuid failed: " + Marshal.GetLastWin32Error());
    }
  }

  /// <summary>
  /// Answers each message box that the code under test shows, and records its text and caption.
  /// Other forms are handed to OnForm.
  /// </summary>
  internal sealed class MessageBoxes : IDisposable
  {
    public readonly List<string> Texts = new List<string>();
    public readonly List<string> Captions = new List<string>();
    public Action<Form> OnForm;
    private readonly Func<string, DialogResult> m_Answer;
    private readonly HashSet<Form> m_Answered = new HashSet<Form>();
    private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();

    public MessageBoxes(Func<string, DialogResult> answer)
    {
      m_Answer = answer;
      m_Timer.Interval = 50;
      m_Timer.Tick += Tick;
      m_Timer.Start();
    }

    private void Tick(object sender, EventArgs e)
    {
      foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
      {
        if ("MessageBoxForm" == form.GetType().Name)
        {
          if (form.Visible && m_Answered.Add(form))
          {
            string text = Ui.Get<string>(form, "msgbox_text");
            Texts.Add(text);
            Captions.Add(form.Text);
            form.DialogResult = m_Answer(text);
          }
        }
        else if (null != OnForm && form.Visible)
        {
          OnForm(form);
        }
      }
    }

    public void Dispose()
    {
      m_Timer.Stop();
      m_Timer.Dispose();
    }
  }

  /// <summary>
  /// A stand-in LanteRa 6.1 installation (stubs/lantera/make-installation.sh) as "LanteRa 6.1"
  /// below a new working folder, which becomes the current directory, so that the directory page
  /// preselects it as it does the default folder.
  /// </summary>
  internal sealed class Installation : IDisposable
  {
    public static readonly string Repo = Path.GetFullPath(Path.Combine(
        Path.GetDirectoryName(typeof(Installation).Assembly.Location), "..", "..", "..", "..", ".."));
    public static readonly string ConfigDir = "/usr/share/NC6.1/Config";

    public readonly string WorkDir;
    public readonly string Dir;
    private readonly string m_OldCurrentDirectory = Environment.CurrentDirectory;

    public Installation(string version = "6.1.5")
    {
      WorkDir = Path.Combine(Path.GetTempPath(), "lantera-test-" + Guid.NewGuid().ToString("N"));
      Dir = Path.Combine(WorkDir, "LanteRa 6.1");
      Run("/bin/sh", "\"" + Path.Combine(Repo, "stubs", "lantera", "make-installation.sh") + "\" \"" + Dir + "\" " + version);
      Environment.CurrentDirectory = WorkDir;
      ResetProgramState();
    }

    /// <summary>
    /// Puts the values that a program start begins with back, as a new process would have them.
    /// </summary>
    public static void ResetProgramState()
    {
      UpdateConfiguration.UpdateDirectory = string.Empty;
      UpdateConfiguration.BackupDirectory = string.Empty;
      UpdateConfiguration.CreateBackup = true;
      UpdateConfiguration.versionOldNcExe = null;
      Globals.m_AskForSystemRestart = false;
      LocalizationHelper.WizardLanguage = WizardLanguageInfo.English;
    }

    /// <summary>Runs the action with the ngen.exe stand-in moved out of the runtime folder.</summary>
    public static void WithoutNgen(Action action)
    {
      string ngen = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe");
      File.Move(ngen, ngen + ".away");
      try { action(); }
      finally { File.Move(ngen + ".away", ngen); }
    }

    public static string Run(string file, string arguments)
    {
      ProcessStartInfo info = new ProcessStartInfo(file, arguments);
      info.UseShellExecute = false;
      info.RedirectStandardOutput = true;
      info.RedirectStandardError = true;
      using (Process process = Process.Start(info))
      {
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (0 != process.ExitCode)
          throw new Exception(file + " " + arguments + " failed: " + output);
        return output;
      }
    }

    public void Dispose()
    {
      Environment.CurrentDirectory = m_OldCurrentDirectory;
      Directory.Delete(WorkDir, true);
    }
  }
}
