/*
 * Runs the update wizard as the program's entry point, but only after three checks: the
 * machine-wide named mutex must be new, the OS version must be supported, and the user must be an
 * administrator. If any check fails, a localized message box is shown and Main returns. The
 * wizard's message box caption is chosen from the wizard language before any check, and
 * MsgBoxCaption exposes it to other classes such as the start page. After the wizard form closes,
 * the user may be asked whether to restart. On Yes, the process enables the shutdown privilege in
 * its own token and then requests a reboot.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace UpdatePackage
{
  using UpdatePackage.Properties;

  internal static partial class Program
  {
    #region DLL Imports

    /// <summary>
    /// PreviousState receives the token's prior privilege state and ReturnLength its size;
    /// BufferLength is declared as a byte, so Main casts the struct size down to one.
    /// </summary>
    [DllImport("advapi32.dll")]
    private static extern bool AdjustTokenPrivileges(IntPtr TokenHandle,
                                                       [MarshalAs(UnmanagedType.Bool)]Boolean DisableAllPrivileges,
                                                       [In]ref TOKEN_PRIVILEGES NewState,
                                                       [In]Byte BufferLength,
                                                       [In, Out] ref TOKEN_PRIVILEGES PreviousState,
                                                       [In, Out] ref Byte ReturnLength);
    [DllImport("kernel32.dll")]
    private static extern bool AllocConsole();

    /// <summary>
    /// The second parameter carries shutdown reason flags; it is declared as int, so Main casts its
    /// combined uint reason before the call.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool ExitWindowsEx(int uFlags, int dwReserved);

    [DllImport("kernel32.dll")]
    private static extern bool FreeConsole();

    [DllImport("kernel32.dll")]
    private static extern IntPtr GetCurrentProcess();

    /// <summary>
    /// Fills the LUID that identifies a privilege name; a null system name means the local system.
    /// </summary>
    [DllImport("advapi32.dll")]
    private static extern Boolean LookupPrivilegeValue(String lpSystemName,
                                                  String lpName,
                                                  [In, Out]ref  LUID lpLuid);

    [DllImport("advapi32.dll")]
    private static extern bool OpenProcessToken(IntPtr ProcessHandle,
                                             Int32 DesiredAccess, ref IntPtr TokenHandle);
    #endregion DLL Imports

    #region Constants

    /// <summary>
    /// Win32 values: EWX_REBOOT asks ExitWindowsEx for a restart, and the three SHTDN_REASON flags
    /// are OR-ed in Main into one reason code.
    /// </summary>
    private const int EWX_REBOOT                  = 0x00000002;
    private const String SE_SHUTDOWN_NAME         = "SeShutdownPrivilege";
    private const int SE_PRIVILEGE_ENABLED        = 0x00000002;
    private const uint SHTDN_REASON_FLAG_PLANNED  = 0x80000000;
    private const uint SHTDN_REASON_MAJOR_APPLICATION = 0x00040000;
    private const uint SHTDN_REASON_MINOR_MAINTENANCE = 0x00000001;
    /// <summary>
    /// Access rights requested on the process token, combined in Main so the token can be both
    /// queried and adjusted.
    /// </summary>
    private const int TOKEN_ADJUST_PRIVILEGES     = 0x00000020;
    private const int TOKEN_QUERY                 = 0x00000008;

    #endregion Constants

    #region Attribute

    #region Public

    /// <summary>
    /// Gets the message box caption.
    /// </summary>
    /// <value>The message box caption.</value>
    public static String MsgBoxCaption
    {
      // Holds the caption Main chose from the wizard language; Main sets it before the wizard form
      // is created, so pages can read it.
      get {return m_MsgBoxCaption;}
    }

    #endregion Public

    #endregion Attribute

    #region Operations

    #region Methods

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // The startup error boxes use the executable's file name as caption, so it is available even
      // if localization setup throws.
      String    strCaption      = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
      String    strMessageText  = String.Empty;

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      try
      {
        // Must run first, because every later branch reads WizardLanguage; German picks the _de
        // resources, and any other language falls back to English.
        LocalizationHelper.Initialize();

        switch(LocalizationHelper.WizardLanguage)
        {
          case WizardLanguageInfo.German:
            m_MsgBoxCaption = UpdateWizardFormResources.strWizardCaption_de;
            break;

          default:
            m_MsgBoxCaption = UpdateWizardFormResources.strWizardCaption_en;
            break;
        }

        Boolean   fCreatedNew;
        // With initiallyOwned true and a Global\ name, only the first instance across all sessions
        // gets fCreatedNew true and owns the mutex; later instances get false.
        Mutex     mutex           = new Mutex(true,
                                              @"Global\DorroLin",
                                              out fCreatedNew);

        if(fCreatedNew)
        {
          if(IsOsVersionSupported())
          {
            if(IsAdminUser())
            {
              // Blocks until the wizard form closes; the mutex is released before the restart
              // question.
              Application.Run(new UpdateWizardForm());

              mutex.ReleaseMutex();

              if(Globals.m_AskForSystemRestart)
              {
                switch(LocalizationHelper.WizardLanguage)
                {
                  case WizardLanguageInfo.German:
                    strMessageText = UpdateWizardFormResources.strRestartSystemQuestion_de;
                    break;

                  default:
                    strMessageText = UpdateWizardFormResources.strRestartSystemQuestion_en;
                    break;
                }

                // The restart question uses the localized caption, unlike the startup checks,
                // which use the file name.
                DialogResult    res = MessageBox.Show(strMessageText,
                                                      MsgBoxCaption,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Information);

                if(DialogResult.Yes == res)
                {
                  IntPtr            curProcHandle = GetCurrentProcess();
                  IntPtr            htok = IntPtr.Zero;
                  TOKEN_PRIVILEGES  tkp = new TOKEN_PRIVILEGES();

                  // The token is opened for query and privilege adjustment, because a reboot
                  // through ExitWindowsEx needs the shutdown privilege enabled.
                  OpenProcessToken(curProcHandle,
                                     TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY,
                                     ref htok);

                  // A single privilege entry: the LUID is zeroed, then filled by
                  // LookupPrivilegeValue, and its attribute marks it enabled.
                  tkp.PrivilegeCount = 1;
                  tkp.Luid.HighPart = 0;
                  tkp.Luid.LowPart = 0;
                  tkp.Attributes = SE_PRIVILEGE_ENABLED;
                  LookupPrivilegeValue(null,
                                         SE_SHUTDOWN_NAME,
                                         ref tkp.Luid);

                  TOKEN_PRIVILEGES  oldPrivileges = new TOKEN_PRIVILEGES();
                  // Both lengths are the marshaled struct size in bytes, cast to byte to match the
                  // import's signature.
                  Byte              tkpLen = (byte)Marshal.SizeOf(oldPrivileges);
                  Byte              tkpOldLen = (byte)Marshal.SizeOf(oldPrivileges);
                  Boolean           retVal = AdjustTokenPrivileges(htok,
                                                                   false,
                                                                   ref tkp,
                                                                   tkpLen,
                                                                   ref oldPrivileges,
                                                                   ref tkpOldLen);

                  // A reboot is requested only when the adjustment reports success; otherwise
                  // nothing more happens and Main ends.
                  if(retVal)
                  {
                    mutex.Close();

                    // 0x80000000 | 0x00040000 | 0x00000001 gives 0x80040001. Casting it to int
                    // yields a negative number with the same bits.
                    UInt32 reasonFlags = SHTDN_REASON_FLAG_PLANNED | SHTDN_REASON_MAJOR_APPLICATION | SHTDN_REASON_MINOR_MAINTENANCE;

                    ExitWindowsEx(EWX_REBOOT, (int)reasonFlags);
                  }
                }
              }
            }
            else
            {
              switch(LocalizationHelper.WizardLanguage)
              {
                case WizardLanguageInfo.German:
                  strMessageText = UpdateWizardFormResources.strNotAdminUser_de;
                  break;

                default:
                  strMessageText = UpdateWizardFormResources.strNotAdminUser_en;
                  break;
              }

              // The not-admin text and the run-as-admin hint are joined by a blank line.
              strMessageText += "\r\n\r\n";

              switch(LocalizationHelper.WizardLanguage)
              {
                case WizardLanguageInfo.German:
                  strMessageText += UpdateWizardFormResources.strRunAsAdminVistaOrHigher_de;
                  break;

                default:
                  strMessageText += UpdateWizardFormResources.strRunAsAdminVistaOrHigher_en;
                  break;
              }

              MessageBox.Show(strMessageText,
                              strCaption,
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Information);

              // On a failed check, the instance still owns the mutex it created, so it releases
              // and closes it before returning.
              mutex.ReleaseMutex();
              mutex.Close();

              return;
            }
          }
          else
          {
            switch(LocalizationHelper.WizardLanguage)
            {
              case WizardLanguageInfo.German:
                strMessageText = UpdateWizardFormResources.strNotSupportedOperatingSystemVersion_de;
                break;

              default:
                strMessageText = UpdateWizardFormResources.strNotSupportedOperatingSystemVersion_en;
                break;
            }

            MessageBox.Show(strMessageText,
                            strCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

            mutex.ReleaseMutex();
            mutex.Close();

            return;
          }
        }
        else
        {
          // Another instance owns the mutex, so this one only shows the error and then closes its
          // own handle below.
          switch(LocalizationHelper.WizardLanguage)
          {
            case WizardLanguageInfo.German:
              strMessageText = UpdateWizardFormResources.strCloseLanteRa_de;
              break;

            default:
              strMessageText = UpdateWizardFormResources.strCloseLanteRa_en;
              break;
          }

          MessageBox.Show(strMessageText,
                          strCaption,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
        }

        mutex.Close();
      }
      catch(Exception ex)
      {
        // Catches failures from localization, mutex creation, the wizard and the restart steps,
        // and shows only the exception message.
        MessageBox.Show(ex.Message,
                        strCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }
    }

    #endregion Methods

    #endregion Operations
  }
}
