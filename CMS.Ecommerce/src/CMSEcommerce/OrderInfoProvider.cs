/*
 * Loads, saves and deletes orders through named database queries and each order's DataClass. It
 * also builds the HTML fragments and formatted strings that fill the macros of order notification
 * emails. The two Send methods each do the same steps in order: look up the email template, site
 * and order for the cart, check that the required addresses exist, fill a macro table from the
 * helper methods, and send. A send failure is written to the event log and is not passed on to the
 * caller. GetInvoice rebuilds a temporary shopping cart from an order, evaluates it, renders its
 * invoice and then deletes that cart. DeleteOrderInfo clears the order's relations before it
 * deletes the order row.
 */
using System;
using System.Data;
using System.Text;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.EmailEngine;
using CMS.ExtendedControls;
using CMS.SiteProvider;
using CMS.EventLog;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing OrderInfo management.
    /// </summary>
    public static class OrderInfoProvider
    {
        #region "Public methods"

        /// <summary>
        /// Returns OrderInfo structure for the specified order.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public static OrderInfo GetOrderInfo(int orderId)
        {
            // A connection is fetched on each call, and nothing is cached between methods.
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderInfo obj = null;
            // Get the data
            object[,] parameters = new object[1, 3];
            // The parameter table is sized rows by three, and only the name and value columns are
            // filled here. The third column stays unset.
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderId;
            // The order is looked up by ID through the named query "ecommerce.order.select".
            DataSet dsOrder = cn.ExecuteQuery("ecommerce.order.select", parameters);
            // An empty result gives null rather than an exception, so callers must check for null
            // before they use the order.
            if (!DataHelper.DataSourceIsEmpty(dsOrder))
            {
                // Only the first row of the first table is used.
                obj = new OrderInfo(dsOrder.Tables[0].Rows[0]);
            }
            return obj;
        }


        /// <summary>
        /// Saves OrderInfo to database.
        /// </summary>
        public static void SetOrderInfo(OrderInfo order)
        {
            // A null order throws instead of being ignored.
            if (order != null)
            {
                // An ID greater than zero counts as an existing row. For example, an order whose
                // ID is 42 is updated, while a new order whose ID is 0 is inserted.
                if (order.OrderID > 0)
                {
                    order.DataClass.Update();
                }
                else
                {
                    order.DataClass.Insert();
                }
            }
            else
            {
                // A general Exception is thrown, so callers cannot catch a more specific type.
                throw new Exception("[OrderInfoProvider.SetOrderInfo]: No OrderInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified order.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public static void DeleteOrderInfo(int orderId)
        {
            // Loading the order first makes an unknown ID a silent no-op instead of a failed
            // delete.
            OrderInfo order = GetOrderInfo(orderId);
            if (order != null)
            {
                // The relations to cart items and bundles are cleared first, so the order row is
                // deleted only after nothing is linked to it.
                RemoveDependencies(orderId);
                order.DataClass.Delete();
            }
        }


        /// <summary>
        /// Removes relations between given order, its cart items, and cart items bundles.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        private static void RemoveDependencies(int orderId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Remove relations between specified order, its cart items and their bundles
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@OrderID";
            parameters[0, 1] = orderId;
            // The query is run for its effect only, and the returned data set is ignored.
            cn.ExecuteQuery("ecommerce.order.removedependencies", parameters);
        }


        /// <summary>
        /// Returns invoice.
        /// </summary>
        /// <param name="orderId">Order ID.</param>
        /// <param name="siteId">Site ID.</param>
        public static string GetInvoice(int orderId, int siteId)
        {
            // Returns null when no cart can be built from the order, and that null is what
            // GetInvoice returns at the end.
            ShoppingCartInfo cart = ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(orderId);
            if (cart != null)
            {
                // An unknown site ID throws, unlike a missing cart, which only returns null.
                SiteInfo si = SiteInfoProvider.GetSiteInfo(siteId);
                if (si == null)
                {
                    throw new Exception("[OrderInfoProvider.GetInvoice]: Site ID not " + siteId + " found.");
                }

                // The site name and the last valid exchange rate for the cart currency are set
                // before the evaluation step below runs.
                cart.SiteName = si.SiteName;
                cart.ExchangeRate = CurrencyInfoProvider.GetLastValidExchangeRate(cart.ShoppingCartCurrencyID);

                // The cart content must be evaluated before the invoice is rendered from it.
                ShoppingCartInfoProvider.EvaluateShoppingCartContent(cart);

                string invoice = cart.GetInvoice();

                // Delete the shopping cart created from the order
                ShoppingCartInfoProvider.DeleteShoppingCartInfo(cart.ShoppingCartID);

                // The invoice text is captured before the temporary cart is deleted, so deleting
                // the cart does not affect the returned string.
                return invoice;
            }
            // No cart means no invoice, and null is returned.
            return null;
        }


        /// <summary>
        /// Returns address info.
        /// </summary>
        /// <param name="addressId">Address ID.</param>
        public static string GetAddress(int addressId)
        {
            // An address that is not found gives an empty string, not null.
            StringBuilder sb = new StringBuilder();
            AddressInfo ai = AddressInfoProvider.GetAddressInfo(addressId);
            if (ai != null)
            {
                // Begin table and name line
                sb.Append("<table style=\"text-align: left\">\n");
                sb.Append("<tr><td>");
                // The personal name row is always written, even when the name is empty.
                sb.Append(HTMLHelper.HTMLEncode(ai.AddressPersonalName));
                sb.Append("</td></tr>\n");

                // The getter turns a database null into "", so both null and empty lines are
                // skipped here.
                if (ai.AddressLine1 != "")
                {
                    sb.Append("<tr><td>");
                    sb.Append(HTMLHelper.HTMLEncode(ai.AddressLine1));
                    sb.Append("</td></tr>\n");
                }

                if (ai.AddressLine2 != "")
                {
                    sb.Append("<tr><td>");
                    sb.Append(HTMLHelper.HTMLEncode(ai.AddressLine2));
                    sb.Append("</td></tr>\n");
                }

                // The city and zip rows are always written, each in its own row, even when they
                // are empty.
                sb.Append("<tr><td>");
                sb.Append(HTMLHelper.HTMLEncode(ai.AddressCity));
                sb.Append("</td></tr>\n");
                sb.Append("<tr><td>");
                sb.Append(HTMLHelper.HTMLEncode(ai.AddressZip));
                sb.Append("</td></tr>\n");

                // The country row appears only when the country lookup finds a record.
                CountryInfo ci = CountryInfoProvider.GetCountryInfo(ai.AddressCountryID);
                if (ci != null)
                {
                    sb.Append("<tr><td>");
                    sb.Append(ci.CountryDisplayName);

                    // The state is added after a comma only when it is found, giving for example
                    // "Country, State" or just "Country".
                    StateInfo si = StateInfoProvider.GetStateInfo(ai.AddressStateID);
                    if (si != null)
                    {
                        sb.Append(", ");
                        sb.Append(si.StateDisplayName);
                    }
                    sb.Append("</td></tr>\n");
                }

                // End table
                sb.Append("</table>");
            }
            // When a row was written, the result is a complete table, because the closing tag is
            // added inside the same branch.
            return sb.ToString();
        }


        /// <summary>
        /// Returns payment option name.
        /// </summary>
        /// <param name="paymentId">Payment ID.</param>
        public static string GetPaymentOption(int paymentId)
        {
            // An unknown payment option gives "".
            string paymentOption = "";
            PaymentOptionInfo po = PaymentOptionInfoProvider.GetPaymentOptionInfo(paymentId);
            if (po != null)
            {
                // The display name goes through localization before it is returned.
                paymentOption = ResHelper.LocalizeString(po.PaymentOptionDisplayName);
            }
            return paymentOption;
        }


        /// <summary>
        /// Returns invoice number.
        /// </summary>
        /// <param name="order">Order.</param>
        public static string GetInvoiceNumber(OrderInfo order)
        {
            // A null order throws NullReferenceException because the property is read without a
            // check.
            return order.OrderInvoiceNumber;
        }


        /// <summary>
        /// Returns order date.
        /// </summary>
        /// <param name="order">Order.</param>
        public static string GetOrderDate(OrderInfo order)
        {
            // ToShortDateString uses the current thread's culture, so the same order can show
            // different date formats on different sites or threads.
            return order.OrderDate.ToShortDateString();
        }


        /// <summary>
        /// Returns product list.
        /// </summary>
        /// <param name="dt">Shopping cart content table.</param>
        /// <param name="currency">Currency.</param>
        /// <param name="renderDiscount">If true discount is rendered.</param>
        public static string GetProductList(DataTable dt, CurrencyInfo currency, bool renderDiscount)
        {
            // A null table or an empty table gives null, not "", so the PRODUCTLIST macro can end
            // up null.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                StringBuilder sb = new StringBuilder();

                // The table is right-aligned, and only the name column overrides this with left
                // alignment.
                sb.Append(" <table width=\"100%\" style=\"text-align: right\">");
                sb.Append(" <tr>");
                sb.Append("     <th style=\"text-align: left\">");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUName"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUUnits"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.SKUPrice"));
                sb.Append("     </th>");

                // The discount header depends on the same flag as the discount cell below, and the
                // two must stay in step or the columns will not line up.
                if (renderDiscount)
                {
                    sb.Append(" <th>");
                    sb.Append(ResHelper.GetString("InvoiceTemplate.UnitDiscount"));
                    sb.Append(" </th>");
                }

                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.Tax"));
                sb.Append("     </th>");
                sb.Append("     <th>");
                sb.Append(ResHelper.GetString("InvoiceTemplate.Subtotal"));
                sb.Append("     </th>");
                sb.Append("</tr>");

                // One variable is reused for every money cell in each row.
                double value = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<tr>");

                    sb.Append(" <td style=\"text-align: left\">");
                    // The product name is HTML-encoded.
                    sb.Append(HTMLHelper.HTMLEncode(Convert.ToString(DataHelper.GetDataRowValue(dr, "SKUName"))));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    // The units value is written as it is, with no formatting.
                    sb.Append(Convert.ToString(DataHelper.GetDataRowValue(dr, "SKUUnits")));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    // A missing or non-numeric cell becomes 0, so for example DBNull shows as a
                    // formatted zero.
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "SKUPrice"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currency));
                    sb.Append(" </td>");

                    // With the flag set there are six columns: name, units, price, discount, tax
                    // and subtotal. Without it there are five.
                    if (renderDiscount)
                    {
                        sb.Append(" <td>");
                        value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "UnitDiscount"), 0);
                        sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currency));
                        sb.Append(" </td>");
                    }

                    sb.Append(" <td>");
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "Tax"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currency));
                    sb.Append(" </td>");

                    sb.Append(" <td>");
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "Subtotal"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedValue(value, currency));
                    sb.Append(" </td>");

                    sb.Append("</tr>");
                }

                // The fragment ends with a space and a newline after the closing table tag.
                sb.Append("</table> \n");

                return sb.ToString();
            }
            // Gives null, just as GetTaxRecapitulation does for an empty table.
            return null;
        }


        /// <summary>
        /// Returns total price.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="currency">Currency.</param>
        public static string GetTotalPrice(double value, CurrencyInfo currency)
        {
            // A thin wrapper that formats the total as a price in the given currency.
            return CurrencyInfoProvider.GetFormatedPrice(value, currency);
        }


        /// <summary>
        /// Returns tax recapitulation.
        /// </summary>
        /// <param name="dt">Data table.</param>
        /// <param name="currency">Currency.</param>
        public static string GetTaxRecapitulation(DataTable dt, CurrencyInfo currency)
        {
            // A null table or an empty table gives null.
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("<table style=\"text-align: left\">");

                double value;
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append(" <tr>");
                    sb.Append("     <td>");
                    // Each row pairs a tax class display name with its summed amount.
                    sb.Append(Convert.ToString(DataHelper.GetDataRowValue(dr, "TaxClassDisplayName")));
                    sb.Append("     </td>");
                    sb.Append("     <td style=\"text-align: right\">");
                    // A missing or non-numeric summary becomes 0 before it is formatted as a
                    // price.
                    value = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(dr, "TaxClassSummary"), 0);
                    sb.Append(CurrencyInfoProvider.GetFormatedPrice(value, currency));
                    sb.Append("     </td>");
                    sb.Append(" </tr>");
                }

                sb.Append("</table> \n");

                return sb.ToString();
            }
            return null;
        }


        /// <summary>
        /// Returns customer tax registration ID.
        /// </summary>
        /// <param name="customerObj">Current customer.</param>
        public static string GetTaxRegistrationID(CustomerInfo customerObj)
        {
            // A null customer throws, and the Send methods call this only after checking that the
            // customer is not null.
            return customerObj.CustomerTaxRegistrationID;
        }


        /// <summary>
        /// Returns customer organization ID.
        /// </summary>
        /// <param name="customerObj">Current customer.</param>
        public static string GetOrganizationID(CustomerInfo customerObj)
        {
            return customerObj.CustomerOrganizationID;
        }


        /// <summary>
        /// Returns total shipping price.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="currency">Currency.</param>
        public static string GetTotalShipping(double value, CurrencyInfo currency)
        {
            // Formats the shipping total in the same way as GetTotalPrice.
            return CurrencyInfoProvider.GetFormatedPrice(value, currency);
        }


        /// <summary>
        /// Returns all orders.
        /// </summary>
        public static DataSet GetOrders()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Runs with no parameters and no filter, so every row from the query is returned.
            return cn.ExecuteQuery("ecommerce.order.selectall", null);
        }


        /// <summary>
        /// Returns all orders.
        /// </summary>
        /// <param name="where">Where expression.</param>
        /// <param name="orderBy">Order by expression.</param>
        public static DataSet GetOrders(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // The where and order by expressions are passed straight through to the query.
            return cn.ExecuteQuery("ecommerce.order.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Returns all orders with additional information.
        /// </summary>
        public static DataSet GetOrderList()
        {
            // Delegates with null where and null order by expressions.
            return GetOrderList(null, null);
        }


        /// <summary>
        /// Returns all orders with additional information.
        /// </summary>
        /// <param name="where">Where expression.</param>
        /// <param name="orderBy">Order by expression.</param>
        public static DataSet GetOrderList(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // Uses a different named query from GetOrders, which returns the list rows.
            return cn.ExecuteQuery("ecommerce.order.selectorderlist", null, where, orderBy);
        }


        /// <summary>
        /// Sends order notification to customer.
        /// </summary>
        /// <param name="cartObj">Cart object.</param>
        public static void SendOrderNotificationToCustomer(ShoppingCartInfo cartObj)
        {
            // Nothing is sent, and nothing is reported, when the cart or its customer is missing.
            if ((cartObj != null) && (cartObj.CustomerInfoObj != null))
            {
                // Prepare the parameters
                EmailTemplateInfo et = EmailTemplateProvider.GetEmailTemplate("Ecommerce.OrderNotificationToCustomer", cartObj.SiteName);
                SiteInfo si = SiteInfoProvider.GetSiteInfo(cartObj.SiteName);
                OrderInfo order = OrderInfoProvider.GetOrderInfo(cartObj.OrderId);

                // Every condition must hold: the template, site and order must exist, and the
                // store sender address and the customer email must be non-empty. If any fails, no
                // email is sent and nothing is reported.
                if ((et != null) && (si != null) && (order != null) && (si.SiteSendStoreEmailsFrom != "") && cartObj.CustomerInfoObj.CustomerEmail != "")
                {
                    EmailMessage em = new EmailMessage();
                    // The email is sent from the site's store address to the customer's email.
                    em.From = si.SiteSendStoreEmailsFrom;
                    // The localized subject is a format string, and the invoice number is placed
                    // into it as argument {0}.
                    em.Subject = string.Format(ResHelper.GetString("ordernotification.customersubject"), order.OrderInvoiceNumber);
                    em.Recipients = cartObj.CustomerInfoObj.CustomerEmail;
                    em.EmailFormat = EmailFormatEnum.Default;

                    // The array holds 13 rows of name and value pairs. Adding a macro means
                    // enlarging this size as well as filling the new row.
                    string[,] macros = new string[13, 2];
                    macros[0, 0] = "BILLINGADDRESS";
                    macros[0, 1] = GetAddress(cartObj.ShoppingCartBillingAddressID);
                    macros[1, 0] = "SHIPPINGADDRESS";
                    macros[1, 1] = GetAddress(cartObj.ShoppingCartShippingAddressID);
                    macros[2, 0] = "PAYMENTOPTION";
                    macros[2, 1] = GetPaymentOption(cartObj.ShoppingCartPaymentOptionID);
                    macros[3, 0] = "PRODUCTLIST";
                    // The discount column is shown only when the cart has a coupon ID above zero.
                    // For example, coupon ID 0 gives five columns.
                    macros[3, 1] = GetProductList(cartObj.ShoppingCartContentTable, cartObj.CurrencyInfoObj, (cartObj.ShoppingCartDiscountCouponID > 0));
                    macros[4, 0] = "TOTALPRICE";
                    macros[4, 1] = GetTotalPrice(cartObj.TotalPrice, cartObj.CurrencyInfoObj);
                    macros[5, 0] = "TAXRECAPITULATION";
                    macros[5, 1] = GetTaxRecapitulation(cartObj.ShoppingCartTaxTable, cartObj.CurrencyInfoObj);
                    macros[6, 0] = "ORDERDATE";
                    macros[6, 1] = GetOrderDate(order);
                    // This key is lowercase, unlike most of the other macro names.
                    macros[7, 0] = "thankyoutext";
                    macros[7, 1] = ResHelper.GetString("OrderNotification.ThankYouText");
                    macros[8, 0] = "INVOICENUMBER";
                    macros[8, 1] = order.OrderInvoiceNumber;
                    macros[9, 0] = "TAXREGISTRATIONID";
                    // When the site flag is off, the value is "", so the macro still exists but is
                    // empty.
                    macros[9, 1] = si.SiteShowTaxRegistrationID ? HTMLHelper.HTMLEncode(GetTaxRegistrationID(cartObj.CustomerInfoObj)) : "";
                    macros[10, 0] = "ORGANIZATIONID";
                    macros[10, 1] = si.SiteShowOrganizationID ? HTMLHelper.HTMLEncode(GetOrganizationID(cartObj.CustomerInfoObj)) : "";
                    macros[11, 0] = "TOTALSHIPPING";
                    macros[11, 1] = GetTotalShipping(cartObj.TotalShipping, cartObj.CurrencyInfoObj);
                    macros[12, 0] = "applicationurl";
                    // TrimEnd removes every trailing slash from the absolute application root URL.
                    macros[12, 1] = UrlHelper.GetAbsoluteUrlWithPort("~/").TrimEnd('/');

                    // Send the message
                    try
                    {
                        // Any exception from sending is caught here, so the caller never learns
                        // that the send failed.
                        EmailSender.SendEmailWithTemplateText(cartObj.SiteName, em, et.TemplateText, macros);
                    }
                    catch (Exception ex)
                    {
                        // A failure while logging is swallowed too, so this method does not throw
                        // from its send step.
                        try
                        {
                            EventLogProvider ev = new EventLogProvider();
                            ev.LogEvent("Send order notification to customer", "ECOMMERCE", ex);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sends order notification to administrator.
        /// </summary>
        /// <param name="cartObj">Cart object.</param>
        public static void SendOrderNotificationToAdministrator(ShoppingCartInfo cartObj)
        {
            // This follows the same flow as the customer notification, but the sender and
            // recipient are swapped, and the macros differ as noted below.
            if ((cartObj != null) && (cartObj.CustomerInfoObj != null))
            {
                // Prepare the parameters
                EmailTemplateInfo et = EmailTemplateProvider.GetEmailTemplate("Ecommerce.OrderNotificationToAdmin", cartObj.SiteName);
                SiteInfo si = SiteInfoProvider.GetSiteInfo(cartObj.SiteName);
                OrderInfo order = OrderInfoProvider.GetOrderInfo(cartObj.OrderId);

                // The customer email is required here because it becomes the sender address. The
                // site's notification address becomes the recipient.
                if ((et != null) && (si != null) && (order != null) && (cartObj.CustomerInfoObj.CustomerEmail != "") && (si.SiteSendOrderNotificationTo != ""))
                {
                    EmailMessage em = new EmailMessage();
                    em.From = cartObj.CustomerInfoObj.CustomerEmail;
                    em.Subject = string.Format(ResHelper.GetString("ordernotification.administratorsubject"), order.OrderInvoiceNumber);
                    em.Recipients = si.SiteSendOrderNotificationTo;
                    em.EmailFormat = EmailFormatEnum.Default;

                    // There are 12 entries because "thankyoutext" is left out, so each later index
                    // is one lower than in the customer version.
                    string[,] macros = new string[12, 2];
                    macros[0, 0] = "BILLINGADDRESS";
                    macros[0, 1] = GetAddress(cartObj.ShoppingCartBillingAddressID);
                    macros[1, 0] = "SHIPPINGADDRESS";
                    macros[1, 1] = GetAddress(cartObj.ShoppingCartShippingAddressID);
                    macros[2, 0] = "PAYMENTOPTION";
                    macros[2, 1] = GetPaymentOption(cartObj.ShoppingCartPaymentOptionID);
                    macros[3, 0] = "PRODUCTLIST";
                    macros[3, 1] = GetProductList(cartObj.ShoppingCartContentTable, cartObj.CurrencyInfoObj, (cartObj.ShoppingCartDiscountCouponID > 0));
                    macros[4, 0] = "TOTALPRICE";
                    macros[4, 1] = GetTotalPrice(cartObj.TotalPrice, cartObj.CurrencyInfoObj);
                    macros[5, 0] = "TAXRECAPITULATION";
                    macros[5, 1] = GetTaxRecapitulation(cartObj.ShoppingCartTaxTable, cartObj.CurrencyInfoObj);
                    macros[6, 0] = "ORDERDATE";
                    macros[6, 1] = GetOrderDate(order);
                    macros[7, 0] = "INVOICENUMBER";
                    macros[7, 1] = order.OrderInvoiceNumber;
                    macros[8, 0] = "TAXREGISTRATIONID";
                    macros[8, 1] = si.SiteShowTaxRegistrationID ? HTMLHelper.HTMLEncode(GetTaxRegistrationID(cartObj.CustomerInfoObj)) : "";
                    macros[9, 0] = "ORGANIZATIONID";
                    macros[9, 1] = si.SiteShowOrganizationID ? HTMLHelper.HTMLEncode(GetOrganizationID(cartObj.CustomerInfoObj)) : "";
                    macros[10, 0] = "TOTALSHIPPING";
                    macros[10, 1] = GetTotalShipping(cartObj.TotalShipping, cartObj.CurrencyInfoObj);
                    macros[11, 0] = "applicationurl";
                    // This last index must be one less than the array size given above.
                    macros[11, 1] = UrlHelper.GetAbsoluteUrlWithPort("~/").TrimEnd('/');

                    // Send the message
                    try
                    {
                        // Exceptions are handled as in the customer notification: they are logged
                        // and then swallowed.
                        EmailSender.SendEmailWithTemplateText(cartObj.SiteName, em, et.TemplateText, macros);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            EventLogProvider ev = new EventLogProvider();
                            ev.LogEvent("Send order notification to administrator", "ECOMMERCE", ex);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        #endregion
    }
}
