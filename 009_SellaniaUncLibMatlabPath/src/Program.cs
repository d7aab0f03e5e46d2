/*
 * Starts MATLAB without its JVM to add or remove one directory on its search path, saves the path
 * and waits for MATLAB to exit. The directory is the working directory, which an optional second
 * argument replaces first; the first argument picks the action.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Sellania.UncLib.Matlab.Path
{
    class Program
    {
        static void Main(string[] args)
        {
            bool showHelp = false;
            string usage = "Adds or removes a path to MATLAB" + Environment.NewLine + Environment.NewLine +
                           "Sellania.UncLib.Matlab.Path [-add | -remove] [directory]" + Environment.NewLine + Environment.NewLine;

            string function = "addpath";
            if (args.Length == 2)
            {
                // The MATLAB child process inherits this working directory, so its cd call returns
                // it.
                Directory.SetCurrentDirectory(args[1]);
            }
            string currentDir = Directory.GetCurrentDirectory();

            if (args.Length != 0)
            {
                // ToLower makes the switch case-insensitive; with no arguments the default addpath
                // applies to the launch directory.
                if (args[0].ToLower() == "-add")
                {
                    // OK, nothing to do, as the default is to add
                }
                else if (args[0].ToLower() == "-remove")
                {
                    function = "rmpath";
                }
                else
                {
                    showHelp = true;
                }
            }

            if (showHelp)
            {
                Console.WriteLine(usage);
                return;
            }

            // For example, -remove yields "-nojvm -r rmpath(cd);savepath;exit;", so the change
            // persists and MATLAB quits.
            string args2Matlab = "-nojvm -r " + function + "(cd);savepath;exit;";
            try
            {
                Process p = new Process
                {
                    StartInfo = { FileName = "matlab.exe", Arguments = args2Matlab}
                };
                p.Start();
                // Blocks until MATLAB has saved the path and exited.
                p.WaitForExit();
            }
            catch
            {
                Console.WriteLine("SELLANIA UncLib cannot update the MALTAB search path." + Environment.NewLine + Environment.NewLine + "Path: '" + currentDir + "'" + Environment.NewLine + Environment.NewLine);
                // Waits one second after the message before the program ends.
                Thread.Sleep(1000);
            }
        }
    }
}
