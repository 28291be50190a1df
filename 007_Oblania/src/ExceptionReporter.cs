/*
 * Emails exception details to a fixed support mailbox, but only while AppFlags.ReportExceptions is
 * set. The two Report methods just pick a subject and forward whatever user identity they have to
 * SendExceptionEmail. That method builds a plain-text body from the entry assembly version, the
 * user, the exception and its direct inner exception, then sends it over SMTP on port 587 with
 * SSL.
 */
using System.Net;
using System.Net.Mail;
using System.Reflection;

using Oblania.Data.Entities;

internal class ExceptionReporter
{
    public static void ReportCaughtException(System.Exception exception, User user)
    {
        // A null user passes null name and email, so the body gets no User line.
        SendExceptionEmail(exception, "Caught Exception Report", user?.Name, user?.Email);
    }

    public static void ReportUncaughtException(System.Exception exception, string userName)
    {
        SendExceptionEmail(exception, "Uncaught Exception Report", userName);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static void SendExceptionEmail(System.Exception exception, string subject, string userName, string userEmail = null)
    {
        if (AppFlags.ReportExceptions)
        {
            var sentMailAddress = new MailAddress("exception.reports@mailer.example", "Exception");
            var reciveMailAddress = new MailAddress("support@vendor.example", "Alex");

            string helpBody = "Software Version: " + Assembly.GetEntryAssembly().GetName().Version + "\n";
            // The email is written only together with a name, so an email given without a name is
            // dropped.
            if (userName != null)
            {
                helpBody += "User: " + userName;
                if (userEmail != null)
                {
                    helpBody += " - " + userEmail + "\n";
                }
                else
                {
                    helpBody += "\n";
                }
            }

            SmtpClient smtp;
            MailMessage mail;
            helpBody += (exception.Message + "\n" + exception.Data + "\n" + exception.StackTrace + "\n" + exception.Source + "\n");
            if (exception.InnerException != null)
            {
                // String concatenation uses the inner exception's ToString text here.
                helpBody += System.Environment.NewLine + exception.InnerException + System.Environment.NewLine + exception.InnerException.Data;
            }

            smtp = new SmtpClient
            {
                Host = Oblania.MockUp.Properties.Settings.Default.CrashReportSmtpHost,
                Port = 587,
                EnableSsl = true,
                DeliveryMethod = SmtpDeliveryMethod.Network,
                Credentials = new NetworkCredential(sentMailAddress.Address, "<SMTP_PASSWORD>")
            };

            mail = new MailMessage(sentMailAddress, reciveMailAddress) { Subject = subject, Body = helpBody };
            // A failed send is swallowed, so reporting does not throw back into the caller's error
            // handling.
            try
            {
                smtp.Send(mail);
            }
            catch
            {
                // ignored
            }

            mail?.Dispose();
        }
    }
}
