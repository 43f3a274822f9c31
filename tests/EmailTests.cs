/*
 * Sends order notifications to the customer and the site administrator through the email engine,
 * and reads each message back as a file from a pickup folder that belongs to one test and is named
 * in an environment variable. Each test sends a notification for the store's ordered cart and
 * checks the headers and the decoded body. It deletes the file before sending again, so that
 * SingleMail finds exactly one. Other tests change the provider by type name, point the pickup at
 * a missing folder to log a failure, or remove the address or template.
 */
using System;
using System.IO;

using CMS.CMSEcommerce;
using CMS.DataEngine;
using CMS.Ecommerce;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Order notifications, sent by the email engine into a pickup folder, with the
    /// default provider and through CustomEmailProvider.
    /// </summary>
    public class EmailTests : StoreTest
    {
        private readonly string mPickup = Path.Combine(Path.GetTempPath(), "cms-mail-" + Guid.NewGuid().ToString("N"));


        /// <summary>
        /// Base constructors run first, so the database and store rows exist before the mail
        /// settings are set here.
        /// </summary>
        public EmailTests()
        {
            Directory.CreateDirectory(mPickup);
            Environment.SetEnvironmentVariable("CMS_SMTP_PICKUP_DIRECTORY", mPickup);
            Environment.SetEnvironmentVariable("CMS_APPLICATION_URL", "http://shop.example:8080/");
        }


        /// <summary>
        /// Clears every variable any test here may set, the provider one included, and removes the
        /// pickup folder with its files before the base deletes the database.
        /// </summary>
        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("CMS_SMTP_PICKUP_DIRECTORY", null);
            Environment.SetEnvironmentVariable("CMS_APPLICATION_URL", null);
            Environment.SetEnvironmentVariable("CMS_EMAIL_PROVIDER", null);
            Directory.Delete(mPickup, true);
            base.Dispose();
        }


        [Fact]
        public void OrderNotifications_ReachTheCustomerAndTheAdministrator()
        {
            ShoppingCartInfo cart = OrderedCart();

            OrderInfoProvider.SendOrderNotificationToCustomer(cart);
            string mail = SingleMail();
            Assert.Contains("From: shop@example.com", mail);
            Assert.Contains("To: jane@example.com", mail);
            Assert.Contains("Subject: Your order INV-2026-001", mail);
            string body = Body(mail);
            Assert.Contains("<p>Thank you for your order.</p>", body);
            Assert.Contains("<td style=\"text-align: left\">Hammer </td> <td>2 </td>", body);
            Assert.Contains("Total price: EUR 76.00", body);
            Assert.Contains("<td>Prague</td>", body);
            // The tax registration ID stays empty although the customer has one, because the site
            // is set not to show it.
            Assert.Contains("Organization ID: ORG-42<br />Tax registration ID: </p>", body);
            // The configured URL ends in a slash, but the link is expected without it.
            Assert.Contains("<a href=\"http://shop.example:8080\">", body);
            Assert.DoesNotContain("{%", body);

            // Removing the first message lets SingleMail require exactly one file again.
            File.Delete(Directory.GetFiles(mPickup)[0]);
            OrderInfoProvider.SendOrderNotificationToAdministrator(cart);
            mail = SingleMail();
            // The administrator's copy comes from the customer's address and goes to the site's
            // notification address.
            Assert.Contains("From: jane@example.com", mail);
            Assert.Contains("To: admin@example.com", mail);
            Assert.Contains("Subject: New order INV-2026-001", mail);
            Assert.Contains("Shipping: EUR 4.00", Body(mail));
        }


        [Fact]
        public void OrderNotifications_ThroughCustomEmailProvider_Arrive()
        {
            ShoppingCartInfo cart = OrderedCart();

            Environment.SetEnvironmentVariable("CMS_EMAIL_PROVIDER", "CustomEmailProvider;CustomEmailProvider.EmailProvider");
            OrderInfoProvider.SendOrderNotificationToCustomer(cart);

            Assert.Contains("Subject: Your order INV-2026-001", SingleMail());
            // The loaded assembly shows the message went through the custom provider.
            Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "CustomEmailProvider");

            // A provider that cannot be loaded sends nothing
            File.Delete(Directory.GetFiles(mPickup)[0]);
            Environment.SetEnvironmentVariable("CMS_EMAIL_PROVIDER", "CustomEmailProvider;CustomEmailProvider.Missing");
            OrderInfoProvider.SendOrderNotificationToCustomer(cart);
            Assert.Empty(Directory.GetFiles(mPickup));
        }


        [Fact]
        public void OrderNotifications_ThatFail_AreWrittenToTheEventLog()
        {
            Environment.SetEnvironmentVariable("CMS_SMTP_PICKUP_DIRECTORY", Path.Combine(mPickup, "missing"));

            // The send is not wrapped in Assert.Throws, so the failure must be logged rather than
            // thrown.
            OrderInfoProvider.SendOrderNotificationToCustomer(OrderedCart());

            System.Data.DataRow logged = ExecuteSql("SELECT * FROM CMS_EventLog").Rows[0];
            Assert.Equal("Send order notification to customer", logged["EventName"]);
            Assert.Equal("ECOMMERCE", logged["Source"]);
            Assert.Contains("SmtpException", (string)logged["EventDescription"]);
        }


        [Fact]
        public void OrderNotifications_WithoutTemplateOrAddress_SendNothing()
        {
            ShoppingCartInfo cart = OrderedCart();
            DataClass site = new DataClass("cms.site");
            site.SetValue("SiteID", SiteID);
            site.SetValue("SiteSendOrderNotificationTo", "");
            site.Update();

            OrderInfoProvider.SendOrderNotificationToAdministrator(cart);
            Assert.Empty(Directory.GetFiles(mPickup));

            ExecuteSql("DELETE FROM CMS_EmailTemplate WHERE EmailTemplateName = 'Ecommerce.OrderNotificationToCustomer'");
            OrderInfoProvider.SendOrderNotificationToCustomer(cart);
            Assert.Empty(Directory.GetFiles(mPickup));
            // A missing address or template is not logged as an error.
            Assert.Empty(ExecuteSql("SELECT * FROM CMS_EventLog").Rows);
        }


        private ShoppingCartInfo OrderedCart()
        {
            ShoppingCartInfo cart = NewCart();
            cart.OrderId = PlaceOrder(cart).OrderID;
            return cart;
        }


        /// <summary>
        /// Assert.Single fails on no file and on more than one.
        /// </summary>
        private string SingleMail()
        {
            return File.ReadAllText(Assert.Single(Directory.GetFiles(mPickup)));
        }


        /// <summary>
        /// The HTML body, decoded from quoted-printable.
        /// </summary>
        private static string Body(string mail)
        {
            // Headers end at the first blank line; removing an equals sign before a line break
            // joins soft-broken lines, and each =XX hex pair becomes its character, so =3D turns
            // into an equals sign.
            string body = mail.Substring(mail.IndexOf("\r\n\r\n") + 4).Replace("=\r\n", "");
            return System.Text.RegularExpressions.Regex.Replace(body, "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }
}
