/*
 * Builds native images by running the runtime's ngen.exe over a set of assemblies. Main prints a
 * header, then stops unless the user is in the Administrators role and FindOutNgenExe can locate
 * ngen.exe. FindOutNgenExe stores the path in the shared static m_NgenFileLocation, which both
 * CreateImages overloads start, so it must succeed before either overload runs. With no arguments,
 * the code checks where the executable sits in the install tree, gathers that install directory's
 * .exe and .dll files and runs "ngen install" once per file. With arguments, it hands all of them
 * to a single ngen run.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace InstallationFinalizer
{
    class Program
    {
        #region Member variables

        /// <summary>
        /// Full path to ngen.exe. It is null until FindOutNgenExe runs, and that method sets it
        /// even when the file turns out to be missing.
        /// </summary>
        private static string m_NgenFileLocation = null;
        /// <summary>
        /// Shared by all three install-layout checks in Main.
        /// </summary>
        private static string m_ErrorMsgWrongPath = "Could not find the specified path. Please verify your LanteRa 6.1 installation.";

        #endregion // Member variables

        /// <summary>
        /// Setting Cancel keeps this process running after Ctrl-C. Ctrl-Break is not cancelled and
        /// still ends it.
        /// </summary>
        private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            if (e != null)
            {
                if (e.SpecialKey == ConsoleSpecialKey.ControlC)
                {
                    e.Cancel = true; // Ctrl-C will not end the application
                }
            }
        }

        /// <summary>
        /// Recreates the native image cache for the specified application.
        /// </summary>
        /// <param name="alAssemblies">All application assemblies for which the native images should be recreated.</param>
        private static void CreateImages(ArrayList alAssemblies)
        {
            Process p = null;
            try
            {
                // An empty list prints nothing and starts no ngen process.
                if (0 < alAssemblies.Count)
                {
                    Console.WriteLine("***");
                    // Runs one ngen process per entry, one after another. Every entry must be a
                    // string. An exception from any run ends the loop and skips the remaining
                    // assemblies.
                    foreach (string assembly in alAssemblies)
                    {
                        p = new Process();
                        p.StartInfo.FileName = m_NgenFileLocation;
                        // The path is quoted so that spaces in it do not split it into several
                        // ngen arguments.
                        p.StartInfo.Arguments = "install \"" + assembly + "\"";
                        p.StartInfo.RedirectStandardError = true;
                        p.StartInfo.UseShellExecute = false;
                        p.Start();
                        // Reading ngen's error output before waiting keeps a full pipe from
                        // blocking ngen, and shows its errors.
                        Console.Write(p.StandardError.ReadToEnd());
                        p.WaitForExit();
                        p.Close();
                        p.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("ERROR: " + exc.Message);
            }

            if (p != null)
            {
                p.Close();
                p.Dispose();
            }
        }

        /// <summary>
        /// Command-line mode: the arguments go straight to ngen, so the first one must be ngen's
        /// own action. For example, {"install", "C:\My App\x.dll"} becomes "install" "C:\My
        /// App\x.dll". Only this overload reports ngen's exit code.
        /// </summary>
        private static void CreateImages(string[] cmdLineArgs)
        {
            Console.WriteLine("***");
            Process p = new Process();
            p.StartInfo.FileName = m_NgenFileLocation;
            // Each command-line argument is quoted, so one with spaces reaches ngen as one argument.
            p.StartInfo.Arguments = "\"" + string.Join("\" \"", cmdLineArgs) + "\"";
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.UseShellExecute = false;
            try
            {
                p.Start();
                // The error output is read before waiting, so a full pipe cannot block ngen.
                Console.WriteLine(p.StandardError.ReadToEnd());
                p.WaitForExit();
                Console.WriteLine("INFO: NGen exit code: " + p.ExitCode.ToString());
                p.Close();
                p.Dispose();
            }
            catch (Exception exc)
            {
                Console.WriteLine("ERROR: " + exc.Message);
            }

            if (p != null)
            {
                p.Close();
                p.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when the current Windows identity is in the built-in Administrators
        /// role. A null identity or any exception from the role check counts as not admin.
        /// </summary>
        private static bool IsAdminUser()
        {
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            if (id != null)
            {
                try
                {
                    WindowsPrincipal pr = new WindowsPrincipal(id);
                    return pr.IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        static void Main(string[] args)
        {
            #region Print header

            Console.Title = "LanteRa - InstallationFinalizer";
            Console.WriteLine("LanteRa - InstallationFinalizer - Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            Console.WriteLine("(c) LanteRa GmbH, 12345 Sampletown, Exampleland.");
            Console.WriteLine();
            Console.WriteLine("***");
            Console.WriteLine("INFO: Operating System '" + Environment.OSVersion + "'");
            Console.WriteLine("INFO: .NET " + Environment.Version.ToString());

            #endregion // Print header

            // This check runs before anything else, because ngen install writes to the
            // machine-wide native image cache.
            if (!IsAdminUser())
            {
                Console.WriteLine("ERROR: The application can not continue. Your current user account does not have the required full Administrator privileges. To finalize the installation, please close this program. Log in as user with full administrator privileges, or manuallyselect the file 'InstallationFinalizer.exe' from the LanteRa installation directory 'Tools\\InstallationFinalizer',click the right mouse on it and choose 'Run as Administrator'.");
                Console.WriteLine("***");
                Console.WriteLine("Press any key to end this program.");
                Console.ReadKey(true);
                return;
            }

            Console.WriteLine("INFO: This user profile has the necessary Administrator privileges.");

            #region Check if ngen.exe is available

            // This must succeed before either CreateImages overload runs, since it sets
            // m_NgenFileLocation.
            if (!FindOutNgenExe())
            {
                Console.WriteLine("ERROR: Could not find the program for generating native images.");
                Console.WriteLine("***");
                Console.WriteLine("Press any key to end this program.");
                Console.ReadKey(true);
                return;
            }

            #endregion // Check if ngen.exe is available

            // The handler is attached only after both checks pass, so Ctrl-C still ends the
            // program during the checks.
            Console.CancelKeyPress += new ConsoleCancelEventHandler(Console_CancelKeyPress);
            ArrayList alAssemblies = new ArrayList();

            // With no arguments, the code scans the install directory. With any arguments, they
            // are passed through to ngen unchanged.
            if (0 == args.Length)
            {
                try
                {
                    // Wrapping the executable's file path in a DirectoryInfo only serves to get
                    // its FullName. GetDirectoryName then drops the file name. Example:
                    // D:\App\Tools\InstallationFinalizer\InstallationFinalizer.exe gives the path
                    // D:\App\Tools\InstallationFinalizer, whose Name is "InstallationFinalizer"
                    // and whose parent's Name is "Tools".
                    DirectoryInfo exeLocation = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
                    string directory;
                    string path = Path.GetDirectoryName(exeLocation.FullName); // InstallationFinalizer path
                    directory = new DirectoryInfo(path).Name; // ..\InstallationFinalizer
                    // The ordinal comparison is case-sensitive, so a folder named
                    // "installationfinalizer" fails this check.
                    if ("InstallationFinalizer" != directory)
                    {
                        Console.WriteLine("ERROR: " + m_ErrorMsgWrongPath);
                        return;
                    }

                    directory = new DirectoryInfo(path).Parent.Name; // ..\Tools
                    if ("Tools" != directory)
                    {
                        Console.WriteLine("ERROR: " + m_ErrorMsgWrongPath);
                        return;
                    }

                    // Two levels up from the executable's folder is the install directory, D:\App
                    // in the example above.
                    directory = new DirectoryInfo(path).Parent.Parent.FullName; // LanteRa installation directory
                    // The main executable must exist there, which confirms the right directory was
                    // reached.
                    if (!File.Exists(Path.Combine(directory, "LanteRa61.exe")))
                    {
                        Console.WriteLine("ERROR: " + m_ErrorMsgWrongPath);
                        return;
                    }

                    string filter;

                    // EXE files
                    filter = "*.exe";
                    // GetFiles lists only the top level, not subdirectories. All .exe files are
                    // added before all .dll files, so ngen handles them in that order.
                    string[] files = Directory.GetFiles(directory, filter);
                    for (int i = 0; i < files.Length; i++)
                    {
                        alAssemblies.Add(files[i]);
                    }
                    // DLL files
                    filter = "*.dll";
                    files = Directory.GetFiles(directory, filter);
                    for (int i = 0; i < files.Length; i++)
                    {
                        alAssemblies.Add(files[i]);
                    }

                    // Any exception thrown while checking the path or listing files is caught
                    // below, and no ngen run happens.
                    CreateImages(alAssemblies);
                }
                catch (Exception exc)
                {
                    Console.WriteLine("ERROR: " + exc.Message);
                }
            }
            else
            {
                CreateImages(args);
            }
        }

        /// <summary>
        /// Checks if ngen.exe can be found at the current .NET install path.
        /// The path is determined by the runtime directory of the current .NET runtime.
        /// </summary>
        /// <returns>true if ngen.exe exists, otherwise false.</returns>
        public static bool FindOutNgenExe()
        {
            // The runtime directory belongs to the CLR running this process, so a 64-bit process
            // looks in the Framework64 folder and a 32-bit process in the Framework folder. Any
            // exception counts as not found.
            try
            {
                m_NgenFileLocation = RuntimeEnvironment.GetRuntimeDirectory(); // "Your Volume\\Windows\\Microsoft.NET\\Framework64\\v4.0.30319"
                m_NgenFileLocation = Path.Combine(m_NgenFileLocation, "ngen.exe");
                if (!File.Exists(m_NgenFileLocation))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
