/*
 * Runs InstallationFinalizer.exe under Mono as a separate process from a test installation's
 * Tools/InstallationFinalizer folder and checks its standard output. The tests cover the ngen
 * install calls it makes, the ngen errors and exit codes it passes on, and the errors it prints
 * for a wrong folder layout, missing administrator rights and a missing ngen.exe. Finalize
 * collects the output line by line and presses a key only once the tool prompts for it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace UpdatePackage.Tests
{
  /// <summary>
  /// InstallationFinalizer.exe, run as a process from the installation's tool folder.
  /// </summary>
  public class FinalizerTests
  {
    /// <summary>
    /// The tool ends with this text when its own folder or the installation does not match the
    /// layout it expects.
    /// </summary>
    private const string WrongPath = "ERROR: Could not find the specified path. Please verify your LanteRa 6.1 installation.";

    /// <summary>
    /// Runs the tool in the folder under Mono. For the refusals it runs in a terminal (script),
    /// as user nobody when asked, and the key is pressed only after the tool has been seen
    /// waiting for it.
    /// </summary>
    private static string Finalize(string folder, string arguments = "", bool inTerminal = false, bool asNobody = false)
    {
      ProcessStartInfo info = new ProcessStartInfo("mono", "InstallationFinalizer.exe " + arguments);
      if (inTerminal)
      {
        // setpriv switches to the given user and group and drops supplementary groups, so the tool
        // runs without administrator rights; in a terminal the tool gets no arguments.
        string command = (asNobody ? "setpriv --reuid=65534 --regid=65534 --clear-groups " : "") + "mono InstallationFinalizer.exe";
        // script -q -e -c runs the command in a pseudo-terminal, writes its typescript to
        // /dev/null and returns the command's exit status.
        info = new ProcessStartInfo("script", "-qec \"" + command + "\" /dev/null");
        info.EnvironmentVariables["TERM"] = "xterm";
      }
      info.WorkingDirectory = folder;
      info.UseShellExecute = false;
      // Standard input is redirected so that the key can be written. Standard error is not
      // redirected, so only what the tool writes to standard output is collected.
      info.RedirectStandardInput = true;
      info.RedirectStandardOutput = true;
      using (Process process = Process.Start(info))
      {
        // The timer fires once after 60000 ms, since a period of -1 means no repeat, and kills the
        // process; Kill on a process that has already ended throws InvalidOperationException,
        // which is ignored.
        StringBuilder output = new StringBuilder();
        string line;
        // A tool that hangs is ended, so that its test fails instead of waiting for ever.
        using (new System.Threading.Timer(_ => { try { process.Kill(); } catch (InvalidOperationException) { } }, null, 60000, -1))
        while (null != (line = process.StandardOutput.ReadLine()))
        {
          output.AppendLine(line);
          // WaitForExit(500) returning false shows that the tool is still waiting and did not end
          // on its own. Then one character and the end of input let it finish.
          if (line.Contains("Press any key to end this program."))
          {
            Assert.False(process.WaitForExit(500));
            process.StandardInput.Write("x");
            process.StandardInput.Close();
          }
        }
        // ReadLine returns null only once output has ended, so the process should exit soon after;
        // 20 seconds bounds that wait.
        Assert.True(process.WaitForExit(20000));
        return output.ToString();
      }
    }

    private static string ToolFolder(Installation installation)
    {
      // The tool sits two folder levels below the installation, so ../../ from its working folder
      // reaches the installation folder.
      return Path.Combine(installation.Dir, "Tools", "InstallationFinalizer");
    }

    [Fact]
    public void WithoutArgumentsItRunsNgenForEachExeThenEachDll()
    {
      using (Installation installation = new Installation())
      {
        // ngen's errors on a file that is no assembly are shown.
        File.WriteAllText(Path.Combine(installation.Dir, "Broken.dll"), "no assembly");
        string output = Finalize(ToolFolder(installation));
        // Broken.dll holds text, so ngen writes its not-an-assembly error to standard error and
        // exits 3; this error must still show up in the collected standard output.
        Assert.Contains("Error: the file " + Path.Combine(installation.Dir, "Broken.dll") + " is not a .NET assembly.", output);

        Assert.StartsWith("LanteRa - InstallationFinalizer - Version ", output);
        Assert.Contains("INFO: This user profile has the necessary Administrator privileges.", output);
        // Each file name is cut out of ngen's line "Installing assembly <path> (<full name>)" at "
        // (".
        string[] installed = output.Split('\n').Where(line => line.StartsWith("Installing assembly "))
                                   .Select(line => Path.GetFileName(line.Substring(0, line.IndexOf(" (")))).ToArray();
        // The two programs come first in either order, hence the sort, and the one library
        // follows. Broken.dll fails in ngen and prints no Installing line.
        Assert.Equal(new[] { "DorroLin.exe", "LanteRa61.exe" }, installed.Take(2).OrderBy(f => f));
        Assert.Equal(new[] { "LanteRa.Common.dll" }, installed.Skip(2));
      }
    }

    [Fact]
    public void WithArgumentsItPrintsNgensErrorsAndExitCode()
    {
      using (Installation installation = new Installation())
      {
        // The arguments go on to ngen. From the tool folder, ../../Help/LanteRa.txt resolves to
        // the installation's Help/LanteRa.txt, which ngen rejects with exit code 3.
        string output = Finalize(ToolFolder(installation), "install ../../Help/LanteRa.txt");

        Assert.Contains("Error: the file " + Path.Combine(installation.Dir, "Help", "LanteRa.txt") + " is not a .NET assembly.", output);
        Assert.Contains("INFO: NGen exit code: 3", output);
        Assert.DoesNotContain("Installing assembly", output);

        // A path with spaces, quoted as one argument, reaches ngen as one argument.
        output = Finalize(ToolFolder(installation), "install \"" + Path.Combine(installation.Dir, "DorroLin.exe") + "\"");
        // ngen accepts exactly two arguments and exits 1 otherwise, so exit code 0 proves the
        // quoted path arrived as one argument.
        Assert.Contains("Installing assembly " + Path.Combine(installation.Dir, "DorroLin.exe"), output);
        Assert.Contains("INFO: NGen exit code: 0", output);

        // Error output larger than a pipe holds is printed whole.
        string many = string.Join(" ", Enumerable.Range(0, 7000).Select(i => "argument" + i));
        // The 7000 words come to 89,889 characters: argument0 to argument6999 plus 6999 spaces.
        // ngen repeats them in its error line, more than a 64 KiB Linux pipe buffer holds, and
        // display is no known command, so ngen exits 1.
        output = Finalize(ToolFolder(installation), "display " + many);
        Assert.Contains("Error: unknown command: display " + many, output);
        Assert.Contains("INFO: NGen exit code: 1", output);
      }
    }

    [Fact]
    public void AWrongLayoutPrintsThePathError()
    {
      using (Installation installation = new Installation())
      {
        // A folder not named InstallationFinalizer.
        string other = Path.Combine(installation.Dir, "Tools", "Finalizer");
        Directory.CreateDirectory(other);
        File.Copy(Path.Combine(ToolFolder(installation), "InstallationFinalizer.exe"), Path.Combine(other, "InstallationFinalizer.exe"));
        // Copied into Tools/Finalizer, the tool refuses even though the installation is whole.
        Assert.EndsWith(WrongPath, Finalize(other).TrimEnd());

        // No LanteRa61.exe in the installation.
        File.Delete(Path.Combine(installation.Dir, "LanteRa61.exe"));
        // With the folder name right but LanteRa61.exe gone, it refuses the same way.
        Assert.EndsWith(WrongPath, Finalize(ToolFolder(installation)).TrimEnd());
      }
    }

    [Fact]
    public void WithoutAdministratorRightsOrNgenItPrintsTheErrorAndWaitsForAKey()
    {
      using (Installation installation = new Installation())
      {
        string notAdmin = Finalize(ToolFolder(installation), "", true, true);
        Assert.Contains("ERROR: The application can not continue. Your current user account does not have the required full Administrator privileges.", notAdmin);
        Assert.Contains("Press any key to end this program.", notAdmin);

        string noNgen = null;
        Installation.WithoutNgen(() => noNgen = Finalize(ToolFolder(installation), "", true));
        Assert.Contains("ERROR: Could not find the program for generating native images.", noNgen);
        Assert.Contains("Press any key to end this program.", noNgen);
        // No Installing line means the tool stopped before it ran ngen for any file.
        Assert.DoesNotContain("Installing assembly", noNgen);
      }
    }
  }
}
