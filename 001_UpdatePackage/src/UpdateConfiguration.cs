using System;
using System.Collections;

namespace UpdatePackage
{
  /// <summary>
  /// The values that the wizard pages and the wizard form share.
  /// </summary>
  internal static class UpdateConfiguration
  {
    // Read from the AboutUpdate XML documents when the wizard loads.
    public static string MinimumVersion = string.Empty;
    public static string UpdateVersion = string.Empty;
    public static string UpdateDate = string.Empty;
    public static string UpdateDescription_de = string.Empty;
    public static string UpdateDescription_en = string.Empty;

    // Empty until the directory page and the backup page have chosen them.
    public static string UpdateDirectory = string.Empty;
    public static string BackupDirectory = string.Empty;

    // The backup page's default option is "Yes".
    public static bool CreateBackup = true;

    public static ArrayList alFilesToBackupFromNcInstallDir = new ArrayList();
    public static ArrayList alFilesToBackupFromNcConfigDir = new ArrayList();
    public static ArrayList alUpdateItems = new ArrayList();
    public static ArrayList alNGenItems = new ArrayList();

    // Product version of the installed DorroLin.exe, null until it has been read.
    public static Version versionOldNcExe = null;

    // The time the wizard started, taken once; it names the backup folder.
    public static readonly DateTime dtUpdateWizardWasCalled = DateTime.Now;
  }
}
