// Stand-in for the installed LanteRa 6.1 program files (DorroLin.exe, LanteRa61.exe and one
// library), so that the update package has an installation to read and update. It is no part of
// the product: it only carries the version that make-installation.sh gives it and prints it.
using System;
using System.Diagnostics;
using System.Reflection;

namespace LanteRaStandIn
{
  public static class Program
  {
    public static void Main()
    {
      string location = Assembly.GetExecutingAssembly().Location;
      Console.WriteLine("LanteRa 6.1 stand-in " + FileVersionInfo.GetVersionInfo(location).ProductVersion);
    }
  }
}
