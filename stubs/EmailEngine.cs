// Stand-in for the CMS framework (CMS.EmailEngine, CMS.IEmailEngine, CMS.EmailProvider): email
// templates, the email engine that fills and hands on each message, and the default SMTP provider.
// See README.
using System;
using System.Data;
using System.Net.Mail;
using System.Reflection;
using System.Text.RegularExpressions;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.IEmailEngine;

namespace CMS.IEmailEngine
{
    /// <summary>
    /// Provider that sends the emails; the CMS_EMAIL_PROVIDER setting names it.
    /// </summary>
    public interface IEmailProvider
    {
        /// <summary>
        /// Sends the message.
        /// </summary>
        void SendEmail(string siteName, MailMessage message);
    }
}


namespace CMS.EmailProvider
{
    /// <summary>
    /// Default email provider: sends with SMTP to the CMS_SMTP_SERVER (host:port), or into the
    /// CMS_SMTP_PICKUP_DIRECTORY folder when that is set.
    /// </summary>
    public class EmailProvider : IEmailProvider
    {
        /// <summary>
        /// Sends the message; a failed send throws.
        /// </summary>
        public void SendEmail(string siteName, MailMessage message)
        {
            using (SmtpClient client = new SmtpClient())
            {
                string pickupDirectory = Settings.Get("CMS_SMTP_PICKUP_DIRECTORY", null);
                if (pickupDirectory != null)
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = pickupDirectory;
                }
                else
                {
                    string[] server = Settings.Get("CMS_SMTP_SERVER", "localhost:25").Split(':');
                    client.Host = server[0];
                    client.Port = (server.Length > 1) ? Int32.Parse(server[1]) : 25;
                }
                client.Send(message);
            }
        }
    }
}


namespace CMS.EmailEngine
{
    /// <summary>
    /// Email format.
    /// </summary>
    public enum EmailFormatEnum
    {
        /// <summary>
        /// The default format (HTML).
        /// </summary>
        Default = 0
    }


    /// <summary>
    /// Email message.
    /// </summary>
    public class EmailMessage
    {
        /// <summary>Sender.</summary>
        public string From { get; set; }

        /// <summary>Subject.</summary>
        public string Subject { get; set; }

        /// <summary>Recipients, separated by semicolons.</summary>
        public string Recipients { get; set; }

        /// <summary>Format.</summary>
        public EmailFormatEnum EmailFormat { get; set; }
    }


    /// <summary>
    /// Email template.
    /// </summary>
    public class EmailTemplateInfo
    {
        /// <summary>Template text with its {%MACRO%} places.</summary>
        public string TemplateText { get; internal set; }
    }


    /// <summary>
    /// Reads email templates.
    /// </summary>
    public static class EmailTemplateProvider
    {
        /// <summary>
        /// Returns the site's template of the given name, else the global one, or null.
        /// </summary>
        public static EmailTemplateInfo GetEmailTemplate(string templateName, string siteName)
        {
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@TemplateName";
            parameters[0, 1] = templateName;
            parameters[1, 0] = "@SiteName";
            parameters[1, 1] = siteName;

            DataSet ds = ConnectionHelper.GetConnection().ExecuteQuery("cms.emailtemplate.select", parameters);
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                return null;
            }

            EmailTemplateInfo template = new EmailTemplateInfo();
            template.TemplateText = ValidationHelper.GetString(ds.Tables[0].Rows[0]["EmailTemplateText"], "");
            return template;
        }
    }


    /// <summary>
    /// The email engine.
    /// </summary>
    public static class EmailSender
    {
        /// <summary>
        /// Puts each macro's value (macros[i, 1]) in place of its {%NAME%} (macros[i, 0], in any
        /// case) in the template text and hands the message to the email provider.
        /// </summary>
        public static void SendEmailWithTemplateText(string siteName, EmailMessage message, string templateText, string[,] macros)
        {
            string body = templateText ?? "";
            for (int i = 0; i < macros.GetLength(0); i++)
            {
                string value = macros[i, 1] ?? "";
                body = Regex.Replace(body, Regex.Escape("{%" + macros[i, 0] + "%}"), delegate(Match m) { return value; }, RegexOptions.IgnoreCase);
            }

            using (MailMessage mail = new MailMessage())
            {
                mail.From = new MailAddress(message.From);
                foreach (string recipient in message.Recipients.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    mail.To.Add(recipient.Trim());
                }
                mail.Subject = message.Subject;
                mail.Body = body;
                mail.IsBodyHtml = true;

                GetProvider().SendEmail(siteName, mail);
            }
        }


        /// <summary>
        /// Returns the provider that the CMS_EMAIL_PROVIDER setting names (assembly;class), or
        /// the default one.
        /// </summary>
        private static IEmailProvider GetProvider()
        {
            string provider = Settings.Get("CMS_EMAIL_PROVIDER", null);
            if (provider == null)
            {
                return new CMS.EmailProvider.EmailProvider();
            }

            string[] names = provider.Split(';');
            Type type = Assembly.Load(names[0].Trim()).GetType(names[1].Trim(), true);
            return (IEmailProvider)Activator.CreateInstance(type, true);
        }
    }
}
