/*
 * Runs the built Sellania.UncLib.Matlab.Path.exe in a fresh temporary folder, with the
 * stubs/matlab program supplied and MATLAB_PATH_FILE pointing at pathdef.txt in that folder. Run
 * requires exit code 0 and returns the saved lines, so each call shows the path list as it stands
 * after that command.
 */
using System;
using System.IO;
using Xunit;

namespace Sellania.Tests.MatlabPath
{
    /// <summary>
    /// Runs the built Sellania.UncLib.Matlab.Path.exe with the MATLAB stand-in (stubs/matlab) on
    /// PATH and reads the search path list the stand-in saves.
    /// </summary>
    public class MatlabPathTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own work
        /// folder.
        /// </summary>
        private readonly string work = TestTools.NewTempDir();
        private readonly string stub = Path.Combine(TestTools.RepoRoot, "stubs", "matlab");

        private string[] Run(string arguments)
        {
            string list = Path.Combine(work, "pathdef.txt");
            var result = TestTools.RunProgram("Sellania.UncLib.Matlab.Path.exe", arguments, work, stub, "MATLAB_PATH_FILE", list);
            Assert.Equal(0, result.ExitCode);
            // A missing file means nothing was saved and reads as an empty list.
            return File.Exists(list) ? File.ReadAllLines(list) : new string[0];
        }

        [Fact]
        public void AddThenRemoveChangesTheSavedPath()
        {
            string a = Directory.CreateDirectory(Path.Combine(work, "a")).FullName;
            string b = Directory.CreateDirectory(Path.Combine(work, "b")).FullName;

            Run("-add \"" + a + "\"");
            // The option is matched regardless of case, and the newest directory comes first.
            Assert.Equal(new[] { b, a }, Run("-ADD \"" + b + "\""));
            Assert.Equal(new[] { b }, Run("-remove \"" + a + "\""));
        }

        [Fact]
        public void AnUnknownOptionPrintsTheUsageAndStartsNothing()
        {
            // Run is not used here because it requires exit code 0, and -list is not an accepted
            // option.
            var result = TestTools.RunProgram("Sellania.UncLib.Matlab.Path.exe", "-list", work, stub, "MATLAB_PATH_FILE", Path.Combine(work, "pathdef.txt"));

            Assert.Contains("Sellania.UncLib.Matlab.Path [-add | -remove] [directory]", result.Output);
            Assert.False(File.Exists(Path.Combine(work, "pathdef.txt")));
        }
    }
}
