/*
 * Opens the user's mail program with a pre-filled registration request through a mailto: link;
 * Main calls SendRegMail, which builds the address, subject and form body and hands them to
 * SendMail to escape and launch.
 */
using System;
using System.Diagnostics;
using System.Web;

namespace Sellania.UncLib.UserRegistration
{
    class Program
    {
        private static void SendMail(string adress, string subject, string body)
        {
            // UrlEncode writes spaces as '+', which mail clients would show literally; a real '+'
            // becomes %2B, so only spaces turn into %20.
            string subjectEscaped = HttpUtility.UrlEncode(subject).Replace("+", "%20");
            string bodyEscaped = HttpUtility.UrlEncode(body).Replace("+", "%20");
            string strUrl = "mailto:" + adress + "?subject=" + subjectEscaped + "&body=" + bodyEscaped;

            ProcessStartInfo sInfo = new ProcessStartInfo();
            // Starting the URL as a file lets the system open its registered mailto handler.
            sInfo.FileName = strUrl;
            Process p = new Process() { StartInfo = sInfo };
            p.Start();
        }

        private static void SendRegMail()
        {
            #region PREPARE MAIL CONTENT

            string address = "registration@library.example";

            // SUBJECT
            string subject = "Sellania.UncLib V3.0: User Registration";

            // BODY
            string body = "Please fill out the following form";
            body += "\n";
            body += "\nFirst Name\t: ";
            body += "\nLast Name\t: ";
            body += "\nOrganization\t: ";
            body += "\n";
            body += "\nComments\t: ";
            body += "\n";

            #endregion

            // SEND MESSAGE WITH mailto:
            SendMail(address, subject, body);
        }

        static void Main(string[] args)
        {
            #region SEND MAIL

            SendRegMail();
            #endregion
        }
    }
}
