/*
 * Sends plain mail through one static SMTP client built from a MailingParams object. Init must run
 * before SendMail, because SendMail uses the client that Init creates, and each later Init call
 * replaces it. SendMail splits recipients on semicolons and shows any failure in a message box
 * instead of passing it to the caller.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Windows.Forms;

namespace Tools
{
    public static class ManageMail
    {
        static SmtpClient m_client;

        public static void Init(MailingParams x_mailingParams)
        {
            // A null or empty user name gives a client without credentials. Otherwise the user
            // name and password become its credentials.
            if (string.IsNullOrEmpty(x_mailingParams.SmtpHostUserName))
            {
                m_client = new SmtpClient(x_mailingParams.SmtpHostName) {
                    Port = x_mailingParams.SmtpHostPort,
                    EnableSsl = x_mailingParams.EnableSSL
                };
            }
            else
            {
                m_client = new SmtpClient(x_mailingParams.SmtpHostName) {
                    Port = x_mailingParams.SmtpHostPort,
                    Credentials = new NetworkCredential(x_mailingParams.SmtpHostUserName, x_mailingParams.SmtpHostPassword),
                    EnableSsl = x_mailingParams.EnableSSL
                };
            }
        }

        public static void SendMail(string x_fromMailAddr, string x_toMailAddr, string x_subject, string x_body)
        {
            try
            {
                MailMessage l_mex = new MailMessage();
                // Two addresses joined by ';' become two separate To entries.
                if (x_toMailAddr.Contains(";"))
                {
                    string[] l_tos = x_toMailAddr.Split(';');
                    foreach (string to in l_tos)
                        l_mex.To.Add(to);
                }
                else
                    l_mex.To.Add(x_toMailAddr);
                l_mex.From = new MailAddress(x_fromMailAddr);
                l_mex.Subject = x_subject;
                l_mex.Body = x_body;
                m_client.Send(l_mex);
            }
            catch (Exception l_ex)
            {
                string l_msg = l_ex.Message;
                // The inner message, when non-empty, is appended directly to the outer message
                // with no separator.
                if (l_ex.InnerException != null && !string.IsNullOrEmpty(l_ex.InnerException.Message))
                    l_msg += l_ex.InnerException.Message;
                MessageBox.Show(l_msg, "Error when sending mail to '" + x_toMailAddr + "'");
            }
        }
    }
    public class MailingParams
    {
        public string SmtpHostName { get; set; }
        public int SmtpHostPort { get; set; }
        public string SmtpHostUserName { get; set; }
        public string SmtpHostPassword { get; set; }
        public bool EnableSSL { get; set; }
    }
}
