// Stand-in for the .NET Framework's ngen.exe, which Mono does not have: both programs look for it
// in the runtime folder and run "ngen install <file>" for each program file. It generates no
// native image; it checks that the file is a .NET assembly and prints what it would install.
//
//   ngen install <file>   prints "Installing assembly <file>" and exits 0
//   a missing file, a file that is no .NET assembly, or any other command: an error on standard
//   error and a non-zero exit code
using System;
using System.IO;
using System.Reflection;

public static class NGen
{
  public static int Main(string[] args)
  {
    if (2 != args.Length || "install" != args[0].ToLowerInvariant())
    {
      Console.Error.WriteLine("Error: unknown command: " + string.Join(" ", args));
      Console.Error.WriteLine("Usage: ngen install <assembly path>");
      return 1;
    }

    string file = Path.GetFullPath(args[1]);
    try
    {
      AssemblyName name = AssemblyName.GetAssemblyName(file);
      Console.WriteLine("Installing assembly " + file + " (" + name.FullName + ")");
      return 0;
    }
    catch (FileNotFoundException)
    {
      Console.Error.WriteLine("Error: the file " + file + " does not exist.");
      return 2;
    }
    catch (BadImageFormatException)
    {
      Console.Error.WriteLine("Error: the file " + file + " is not a .NET assembly.");
      return 3;
    }
  }
}
