using System;
using System.IO;
using System.Runtime.InteropServices;
using UpdatePackage.Properties;

namespace UpdatePackage
{
  /// <summary>
  /// Program-wide settings found out at run time.
  /// </summary>
  internal static class Globals
  {
    /// <summary>
    /// Set when the update succeeded; Main then asks for a restart.
    /// </summary>
    public static bool m_AskForSystemRestart = false;

    /// <summary>
    /// The installation's all-users application data folder, ending with a separator.
    /// </summary>
    public static string m_AllUsersProfileDir = string.Empty;

    /// <summary>
    /// Full path of ngen.exe in the folder of the running .NET runtime.
    /// </summary>
    public static string m_NGenFileLocation = string.Empty;

    /// <summary>
    /// Sets m_AllUsersProfileDir to the common application data folder joined with the
    /// installation's folder name.
    /// </summary>
    public static void DetectAllUsersNcDir()
    {
      m_AllUsersProfileDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                          UpdateWizardFormResources.strDefaultNcDirName) + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Checks if ngen.exe can be found in the runtime directory of the current .NET runtime.
    /// </summary>
    /// <returns>true if ngen.exe exists, otherwise false.</returns>
    public static bool FindOutNgenExe()
    {
      try
      {
        m_NGenFileLocation = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe");
        if(!File.Exists(m_NGenFileLocation))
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
