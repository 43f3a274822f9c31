/*
 * Sends mail by passing each call unchanged to the library's built-in EmailProvider.
 */
using System.Net.Mail;

using CMS.EmailProvider;
using CMS.IEmailEngine;

namespace CustomEmailProvider
{
    class EmailProvider : IEmailProvider
    {
        public void SendEmail(string siteName, MailMessage message)
        {
            // The full name is needed because this class is also named EmailProvider.
            CMS.EmailProvider.EmailProvider ep = new CMS.EmailProvider.EmailProvider();
            ep.SendEmail(siteName, message);
        }
    }
}
