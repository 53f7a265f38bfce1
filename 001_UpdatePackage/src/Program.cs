using System;
using System.Security.Principal;
using System.Windows.Forms;

namespace UpdatePackage
{
  using UpdatePackage.Properties;

  internal static partial class Program
  {
    #region Attribute

    #region Private

    /// <summary>
    /// Set once in Main from the wizard language before any form is created. Pages read it through
    /// MsgBoxCaption.
    /// </summary>
    private static string m_MsgBoxCaption = "";

    #endregion Private

    #endregion Attribute

    #region Operations

    #region Private

    /// <summary>
    /// Checks if the current active user is an administrator or not.
    /// If the current user is no administrator then "false" will be returned.
    /// </summary>
    static Boolean IsAdminUser()
    {
      WindowsIdentity identity = WindowsIdentity.GetCurrent();

      if(null != identity)
      {
        try
        {
          // Any failure while building the principal or checking the role is treated as not an
          // administrator.
          WindowsPrincipal    principal = new WindowsPrincipal(identity);

          return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        catch
        {
        }
      }

      return false;
    }

    /// <summary>
    /// Checks if the current installed operating system is a supported version or not.
    /// </summary>
    private static bool IsOsVersionSupported()
    {
      // Accepted versions are 6.1, 6.2, 6.3 and 10.0. Version 6.0, any other 6.x or 10.x minor,
      // and every other major are rejected.
      switch(Environment.OSVersion.Version.Major)
      {
        case 6:
          switch(Environment.OSVersion.Version.Minor)
          {
            case 0:
            default:
              return false;

            case 1:
            case 2:
            case 3:
              break;
          }
          break;

        case 10:
          switch(Environment.OSVersion.Version.Minor)
          {
            case 0:
              break;

            default:
              return false;
          }
          break;

        default:
          return false;
      }

      return true;
    }

    #endregion Private

    #endregion Operations
  }
}
