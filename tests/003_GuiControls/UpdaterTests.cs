/*
 * Checks that Updater offers an update only when the update file lists a version above that of the
 * calling assembly. Each offer is a message box titled with the application name. Gui.Answer
 * answers and counts these boxes.
 */
using System.IO;
using System.Windows.Forms;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    [Collection("GuiControls")]
    public class UpdaterTests
    {
        private static string UpdateFile(string version)
        {
            string path = Path.Combine(TestTools.NewTempDir(), "update.xml");
            // A minimal update file holding a version and a download URL. Because every offer is
            // declined, the URL is never followed.
            File.WriteAllText(path, "<application><version>" + version + "</version><url>http://localhost/setup.exe</url></application>");
            return path;
        }

        [Fact]
        public void OffersANewerVersionOfTheCallingAssemblyOnly()
        {
            string current = typeof(UpdaterTests).Assembly.GetName().Version.ToString();
            Gui.Run(() =>
            {
                using (Form form = new Form())
                {
                    form.Show();
                    // Every box titled Sellania on this thread is answered No, which declines the
                    // download and counts the offer.
                    var offers = Gui.Answer("Sellania", DialogResult.No);

                    // 99.1 is above the test assembly's version, so exactly one offer appears.
                    Updater.CheckForUpdates("Sellania", UpdateFile("99.1"), form);
                    Assert.Equal(1, offers.Count);

                    // The same version, and a file that does not exist, both show no box, so the
                    // count stays at 1.
                    Updater.CheckForUpdates("Sellania", UpdateFile(current), form);
                    Updater.CheckForUpdates("Sellania", Path.Combine(TestTools.NewTempDir(), "missing.xml"), form);
                    Assert.Equal(1, offers.Count);
                }
            });
        }
    }
}
