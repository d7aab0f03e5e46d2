/*
 * Finds the directory holding the native library. It first picks an OS folder and file extension,
 * then an architecture folder from the process pointer size. It then probes candidate directories
 * in order: next to the assembly containing _mkl, and on Windows a fixed development path followed
 * by two registry-recorded install folders. It returns the first directory that exists, printing
 * the chosen path for the Windows fallbacks, and throws when none exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace Sellania.IntelMKL
{
    internal static class _mkl_helper
    {
	    /// <summary>
	    /// Base file name without an extension; the OS-specific extension is added only in console
	    /// and error messages.
	    /// </summary>
	    internal const string DLLName = @"custom_mkl";

	    /// <summary> 
	    /// Returns the directory of the native MKL library. 
	    /// "{PathToBinaries}\mkl_custom\{win|linux|macos}\{ia32|intel64}"
	    /// </summary> 
	    internal static string DLLPath
	    {
	        get
	        {
		        // A pointer size of 8 bytes means a 64-bit process, which selects intel64; any
		        // other size selects ia32.
		        bool is64BitProcess = (IntPtr.Size == 8);
		        char dirSep = Path.DirectorySeparatorChar;
		        
		        //detect operating system
		        string os = "win", dllExt = ".dll";
		        // Unix platforms are split into macOS and Linux by _libc.IsRunningOnMac; any
		        // platform other than Unix or MacOSX keeps win and .dll.
		        if (Environment.OSVersion.Platform == PlatformID.Unix)
		        {
			        if (_libc.IsRunningOnMac())
			        {
				        os = "macos";
				        dllExt = ".dylib";
			        }
			        else
			        {
				        os = "linux";
				        dllExt = ".so";
			        }
		        }
		        else if (Environment.OSVersion.Platform == PlatformID.MacOSX)
		        {
			        os = "macos";
			        dllExt = ".dylib";
		        }

		        //select architecture folder
		        string archSubDir = is64BitProcess
			        ? @"mkl_custom" + dirSep + os + dirSep + @"intel64"
			        : @"mkl_custom" + dirSep + os + dirSep + @"ia32";
		        
		        //try assembly module location first (deployment location)
		        try
		        {
			        // Any exception from locating the assembly or building the path is swallowed,
			        // so probing moves on to the later candidates.
			        FileInfo currentPath = new FileInfo(System.Reflection.Assembly.GetAssembly(typeof(_mkl)).Location);   //get current assembly location
			        DirectoryInfo dllDir = new DirectoryInfo(currentPath.DirectoryName + dirSep + archSubDir);
			        if (dllDir.Exists)
				        return dllDir.FullName;
		        }
		        catch { }

				// The fallbacks below run only on Windows; on other systems a missing
				// assembly-relative folder goes straight to the exception.
				if (os=="win")
				{
					//try development location second
					DirectoryInfo dllDevDir = new DirectoryInfo(@"D:" + dirSep + @"svn_work" + dirSep + @"217.01 S-Parameter" + dirSep + @"Software" + dirSep + @"Sellania.UncLib" + dirSep + @"source" + dirSep + @"Sellania.IntelMKL" + dirSep + archSubDir);
					if (dllDevDir.Exists)
					{
						Console.WriteLine(@"Intel MKL DLL Path (Development location): " + dllDevDir.FullName + dirSep + DLLName + dllExt);
						return dllDevDir.FullName;
					}
					
					//try SELLANIA UncLib installation
					String sellaniaUncLibXPCmdKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\.NETFramework\AssemblyFolders\Sellania.UncLib";
					String sellaniaUncLibWow6432CmdKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\.NETFramework\AssemblyFolders\Sellania.UncLib";
					// A missing key yields null, which the IsNullOrEmpty checks below skip.
					String sellaniaUncLibPath = (String)Microsoft.Win32.Registry.GetValue(sellaniaUncLibXPCmdKey, null, null);
					String sellaniaUncLibWow6432Path = (String)Microsoft.Win32.Registry.GetValue(sellaniaUncLibWow6432CmdKey, null, null);

					if (!String.IsNullOrEmpty(sellaniaUncLibPath))
					{
						DirectoryInfo dllSellaniaUncLibDir = new DirectoryInfo(sellaniaUncLibPath + dirSep + archSubDir);
						if (dllSellaniaUncLibDir.Exists)
						{
							Console.WriteLine(@"Intel MKL DLL Path (SELLANIA UncLib Installation): " + dllSellaniaUncLibDir.FullName + dirSep + DLLName + dllExt);
							return dllSellaniaUncLibDir.FullName;
						}
					}
					// The 32-bit registry view is checked only after the native view fails to give
					// an existing folder.
					if (!String.IsNullOrEmpty(sellaniaUncLibWow6432Path))
					{
						DirectoryInfo dllSellaniaUncLibDir = new DirectoryInfo(sellaniaUncLibWow6432Path + dirSep + archSubDir);
						if (dllSellaniaUncLibDir.Exists)
						{
							Console.WriteLine(@"Intel MKL DLL Path (SELLANIA UncLib Installation): " + dllSellaniaUncLibDir.FullName + dirSep + DLLName + dllExt);
							return dllSellaniaUncLibDir.FullName;
						}
					}
				}
		        
		        // Reached only when no candidate directory exists; the message names the file with
		        // its platform extension.
		        throw new Exception(DLLName + dllExt + " not found");
	        }
        }
    }
}
