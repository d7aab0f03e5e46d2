/*
 * Checks an XML feed for a newer release of the calling application and, if one is found, asks the
 * user whether to open its download link. The feed is read as a root application element whose
 * version and url element texts are taken. Any failure while reading just leaves no newer version,
 * so no question is asked.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Sellania.GuiControls
{
    public static class Updater
    {
        /// <summary>
        /// NoInlining keeps this method as a real stack frame, so GetCallingAssembly reports the
        /// application that called it rather than this library.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckForUpdates(string appName, string xmlURL)
        {
            CheckForUpdates(appName, xmlURL, null, Assembly.GetCallingAssembly());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckForUpdates(string appName, string xmlURL, Form f)
        {
            CheckForUpdates(appName, xmlURL, f, Assembly.GetCallingAssembly());
        }

        private static void CheckForUpdates(string appName, string xmlURL, Form f, Assembly callingAssembly)
        {
            string latestUrl = "";
            Version latestVersion = null;
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(xmlURL);
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.MoveToContent();
                string elementName = "";
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "application"))
                {
                    // Text is matched to the most recently started element at any depth, so a
                    // later version or url element overwrites an earlier one.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            elementName = reader.Name;
                        }
                        else if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                        {
                            switch (elementName)
                            {
                                case "version":
                                    latestVersion = new Version(reader.Value);
                                    break;
                                case "url":
                                    latestUrl = reader.Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            if (callingAssembly.GetName().Version.CompareTo(latestVersion) < 0)
            {
                string question = "A new version of " + appName + " (" + latestVersion.ToString(2) + ") is available. Would you like do download it now?";

                DialogResult res = DialogResult.None;
                if (f == null)
                {
                    res = MessageBox.Show(question, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else
                {
                    // Invoke runs the message box on the form's thread and waits for it, so res is
                    // set before it is checked below.
                    f.Invoke(new MethodInvoker(delegate () {
                        res = MessageBox.Show(f, question, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }));
                }
                if (DialogResult.Yes == res)
                {
                    Uri downloadUri;
                    // Only an absolute http or https URL is passed to Process.Start, which opens
                    // it with the default handler.
                    if (Uri.TryCreate(latestUrl, UriKind.Absolute, out downloadUri)
                        && (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(downloadUri.AbsoluteUri);
                    }
                }
            }
        }
    }
}
