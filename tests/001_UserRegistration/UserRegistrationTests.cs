using System.IO;
using Xunit;

namespace Sellania.Tests.UserRegistration
{
    /// <summary>
    /// Mono's shell-execute first tries the file name itself as a program on PATH, so an
    /// executable named exactly as the mailto: URI sees the URI the program composes.
    /// </summary>
    public class UserRegistrationTests
    {
        [Fact]
        public void StartsTheRegistrationMailUri()
        {
            const string uri = "mailto:registration@library.example?subject=Sellania.UncLib%20V3.0%3a%20User%20Registration" +
                               "&body=Please%20fill%20out%20the%20following%20form%0a%0aFirst%20Name%09%3a%20%0aLast%20Name%09%3a%20" +
                               "%0aOrganization%09%3a%20%0a%0aComments%09%3a%20%0a";
            string work = TestTools.NewTempDir();
            string seen = Path.Combine(work, "seen.txt");
            string handler = Path.Combine(work, uri);
            File.WriteAllText(handler, "#!/bin/sh\nbasename \"$0\" > '" + seen + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + handler + "\"").WaitForExit();

            var result = TestTools.RunProgram("Sellania.UncLib.UserRegistration.exe", "", work, work);

            Assert.Equal(0, result.ExitCode);
            for (int i = 0; i < 50 && !File.Exists(seen); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal(uri, File.ReadAllText(seen).Trim());
        }
    }
}
