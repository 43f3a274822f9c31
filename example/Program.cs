/*
 * Runs one end-to-end pass against a new SQLite file. It first points the settings at a new temp
 * folder through environment variables, then inserts the base country, user and site rows directly
 * through DataClass. Next it builds currency, tax, products, coupon, shipping, payment, customer
 * and address through their providers, and fills, saves and prints a cart. The cart is copied into
 * an order with items, the invoice is printed, and the customer notification is written to a
 * pickup folder, whose .eml files are read back. Two documents are then searched through a
 * provider loaded by type name. Each step relies on IDs assigned by the saves before it.
 */
using System;
using System.Data;
using System.IO;

using CMS.CMSEcommerce;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.ISearchEngine;

namespace CMS.Example
{
    /// <summary>
    /// Does the CMS's part once: makes a store, sells from it and searches its documents.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Settings: a fresh database and this machine's SMTP stand-in (a pickup folder)
            string folder = Path.Combine(Path.GetTempPath(), "cms-example-" + Guid.NewGuid().ToString("N"));
            // A new folder per run means the database file starts empty, so the first connection
            // creates the tables from the schema and data scripts; the variable must be set before
            // any data access, since every connection reads it again.
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("CMS_DATABASE", Path.Combine(folder, "cms.sqlite"));
            // Mail is written as files into the same folder, which the loop near the end scans for
            // .eml files.
            Environment.SetEnvironmentVariable("CMS_SMTP_PICKUP_DIRECTORY", folder);
            Environment.SetEnvironmentVariable("CMS_APPLICATION_URL", "http://localhost:8080");

            // The CMS's own rows
            int countryId = InsertRow("cms.country", "CountryDisplayName", "Czechia");
            // InsertRow returns the new ID, so these rows must be inserted in this order: the site
            // row needs countryId.
            int userId = InsertRow("cms.user", "UserName", "jane");
            int siteId = InsertRow("cms.site", "SiteName", "shop", "SiteDefaultCountryID", countryId, "SiteStoreShippingFreeLimit", 500.0,
                "SiteSendStoreEmailsFrom", "shop@example.com", "SiteSendOrderNotificationTo", "admin@example.com",
                "SiteInvoiceTemplate", "<h1>Invoice ##INVOICENUMBER## of ##ORDERDATE##</h1>\n##BILLINGADDRESS##\n##PRODUCTLIST##\nShipping: ##TOTALSHIPPING##\n##TAXRECAPITULATION##\nTotal: ##TOTALPRICE##");

            // The store, through the providers
            CurrencyInfo euro = new CurrencyInfo();
            euro.CurrencyName = "Euro";
            euro.CurrencyCode = "EUR";
            // Under .NET composite formatting this string turns 12.5 into "EUR 12.50".
            euro.CurrencyFormatString = "EUR {0:0.00}";
            euro.CurrencyRoundTo = 2;
            euro.CurrencyIsMain = true;
            CurrencyInfoProvider.SetCurrencyInfo(euro);

            TaxClassInfo vat = new TaxClassInfo();
            vat.TaxClassName = "vat";
            vat.TaxClassDisplayName = "VAT 21 %";
            TaxClassInfoProvider.SetTaxClassInfo(vat);
            // The rate needs vat.TaxClassID, so the tax class must be saved first; it ties the 21
            // value to the same country that the site and the billing address use.
            TaxClassCountryInfo rate = new TaxClassCountryInfo();
            rate.TaxClassID = vat.TaxClassID;
            rate.CountryID = countryId;
            rate.TaxValue = 21;
            TaxClassInfoProvider.SetTaxClassCountryInfo(rate);

            SKUInfo hammer = NewProduct("Hammer", 40, vat.TaxClassID);
            SKUInfo nails = NewProduct("Nails", 5, vat.TaxClassID);

            DiscountCouponInfo coupon = new DiscountCouponInfo();
            coupon.DiscountCouponCode = "HAMMER25";
            coupon.DiscountCouponDisplayName = "25 % off hammers";
            coupon.DiscountCouponValue = 25;
            DiscountCouponInfoProvider.SetDiscountCouponInfo(coupon);
            // Links the coupon to the hammer's SKU only; both must already be saved so that both
            // IDs exist.
            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(hammer.SKUID, coupon.DiscountCouponID);

            ShippingOptionInfo post = new ShippingOptionInfo();
            post.ShippingOptionName = "post";
            post.ShippingOptionDisplayName = "Post";
            post.ShippingOptionCharge = 6;
            post.ShippingOptionEnabled = true;
            post.ShippingOptionSiteID = siteId;
            ShippingOptionInfoProvider.SetShippingOptionInfo(post);

            PaymentOptionInfo card = new PaymentOptionInfo();
            card.PaymentOptionName = "card";
            card.PaymentOptionDisplayName = "Card";
            card.PaymentOptionEnabled = true;
            card.PaymentOptionSiteID = siteId;
            PaymentOptionInfoProvider.SetPaymentOptionInfo(card);

            CustomerInfo jane = new CustomerInfo();
            jane.CustomerFirstName = "Jane";
            jane.CustomerLastName = "Doe";
            jane.CustomerEmail = "jane@example.com";
            jane.CustomerUserID = userId;
            jane.CustomerEnabled = true;
            CustomerInfoProvider.SetCustomerInfo(jane);

            AddressInfo home = new AddressInfo();
            home.AddressName = "home";
            home.AddressPersonalName = "Jane Doe";
            home.AddressLine1 = "Main Street 1";
            home.AddressCity = "Prague";
            home.AddressZip = "11000";
            home.AddressCountryID = countryId;
            home.AddressCustomerID = jane.CustomerID;
            home.AddressIsBilling = true;
            AddressInfoProvider.SetAddressInfo(home);

            // The customer fills and saves a cart
            ShoppingCartInfo cart = new ShoppingCartInfo(siteId);
            // The cart's customer, printed below through CustomerInfoObj, is reached from this
            // user.
            cart.UserInfoObj = CMS.SiteProvider.UserInfoProvider.GetUserInfo(userId);
            cart.ShoppingCartCurrencyID = euro.CurrencyID;
            cart.ShoppingCartDiscountCouponID = coupon.DiscountCouponID;
            cart.ShoppingCartShippingOptionID = post.ShippingOptionID;
            cart.ShoppingCartPaymentOptionID = card.PaymentOptionID;
            cart.ShoppingCartBillingAddressID = home.AddressID;
            cart.ShoppingCartShippingAddressID = home.AddressID;
            cart.AddSKUUnitsToShoppingCart(hammer.SKUID, 1);
            cart.AddSKUUnitsToShoppingCart(nails.SKUID, 4);
            ShoppingCartInfoProvider.SetShoppingCartInfo(cart);
            // The items are saved after the cart because they need the ShoppingCartID that the
            // first save assigns.
            ShoppingCartInfoProvider.SetShoppingCartItems(cart.ShoppingCartID, cart.CartItems);

            Console.WriteLine("Cart " + cart.ShoppingCartID + " of " + cart.CustomerInfoObj.CustomerFirstName + ":");
            foreach (DataRow dr in cart.ShoppingCartContentTable.Rows)
            {
                Console.WriteLine("  " + dr["SKUUnits"] + " x " + dr["SKUName"] + ": " + CurrencyInfoProvider.GetFormatedPrice((double)dr["SubTotal"], euro));
            }
            Console.WriteLine("  items " + CurrencyInfoProvider.GetFormatedPrice(cart.TotalItemsPrice, euro) + ", tax " + CurrencyInfoProvider.GetFormatedPrice(cart.TotalTax, euro)
                + ", shipping " + CurrencyInfoProvider.GetFormatedPrice(cart.TotalShipping, euro) + ", total " + CurrencyInfoProvider.GetFormatedPrice(cart.RoundedTotalPrice, euro));

            // The checkout page records the order with its items
            OrderInfo order = new OrderInfo();
            order.OrderSiteID = siteId;
            order.OrderCustomerID = cart.ShoppingCartCustomerID;
            order.OrderCompletedByUserID = userId;
            order.OrderCurrencyID = cart.ShoppingCartCurrencyID;
            order.OrderDiscountCouponID = cart.ShoppingCartDiscountCouponID;
            order.OrderShippingOptionID = cart.ShoppingCartShippingOptionID;
            order.OrderPaymentOptionID = cart.ShoppingCartPaymentOptionID;
            order.OrderBillingAddressID = cart.ShoppingCartBillingAddressID;
            order.OrderShippingAddressID = cart.ShoppingCartShippingAddressID;
            order.OrderTotalPrice = cart.RoundedTotalPrice;
            order.OrderTotalTax = cart.TotalTax;
            order.OrderTotalShipping = cart.TotalShipping;
            order.OrderDate = DateTime.Now;
            OrderInfoProvider.SetOrderInfo(order);
            // OrderID exists only after the first save, so the invoice number is built from it and
            // written with a second save.
            order.OrderInvoiceNumber = "2026-" + order.OrderID;
            OrderInfoProvider.SetOrderInfo(order);
            // Each cart item becomes one order item carrying the SKU's name, unit count and
            // SKUPrice.
            foreach (SKUInfo sku in cart.CartItems)
            {
                OrderItemInfo item = new OrderItemInfo();
                item.OrderItemOrderID = order.OrderID;
                item.OrderItemSKUID = sku.SKUID;
                item.OrderItemSKUName = sku.SKUName;
                item.OrderItemUnitCount = sku.SKUUnits;
                item.OrderItemUnitPrice = sku.SKUPrice;
                OrderItemInfoProvider.SetOrderItemInfo(item);
            }
            // The notification below is sent from this in-memory cart, which now carries the order
            // ID even though its saved row is deleted next.
            cart.OrderId = order.OrderID;
            ShoppingCartInfoProvider.DeleteShoppingCartInfo(cart.ShoppingCartID);

            Console.WriteLine();
            Console.WriteLine("Invoice of order " + order.OrderID + ":");
            Console.WriteLine(OrderInfoProvider.GetInvoice(order.OrderID, siteId));

            // The customer's notification, sent through CustomEmailProvider
            Environment.SetEnvironmentVariable("CMS_EMAIL_PROVIDER", "CustomEmailProvider;CustomEmailProvider.EmailProvider");
            OrderInfoProvider.SendOrderNotificationToCustomer(cart);
            Console.WriteLine();
            foreach (string file in Directory.GetFiles(folder, "*.eml"))
            {
                string[] lines = File.ReadAllLines(file);
                // Array.Find returns null when a header line is missing, and string concatenation
                // prints null as nothing, so the line still prints.
                Console.WriteLine("Email written to " + file + ": " + Array.Find(lines, l => l.StartsWith("To: ")) + ", " + Array.Find(lines, l => l.StartsWith("Subject: ")));
            }

            // The documents of the site, searched through CustomSearchProvider loaded by its name
            InsertRow("cms.document", "DocumentSiteID", siteId, "NodeAliasPath", "/Products/Hammer", "DocumentCulture", "en-US", "ClassName", "CMS.Product",
                "DocumentName", "Hammer", "DocumentContent", "A steel hammer with an oak handle.");
            InsertRow("cms.document", "DocumentSiteID", siteId, "NodeAliasPath", "/Products/Nails", "DocumentCulture", "en-US", "ClassName", "CMS.Product",
                "DocumentName", "Nails", "DocumentContent", "Steel nails, for the hammer.");
            // With throwOnError set to true, an assembly or type that cannot be found throws
            // instead of returning null; Activator then needs a public parameterless constructor.
            ISearchProvider search = (ISearchProvider)Activator.CreateInstance(Type.GetType("CustomSearchProvider.SearchProvider, CustomSearchProvider", true));
            // Searches site "shop" under /Products in en-US, including child nodes, with no class
            // filter, no read-permission filter, published documents only, no extra condition and
            // results ordered by DocumentName.
            DataSet found = search.Search("shop", "/Products", "en-US", "oak hammer", SearchModeEnum.AllWords, true, null, false, true, null, "DocumentName");
            Console.WriteLine();
            Console.WriteLine("Search for 'oak hammer' (all words) under /Products:");
            foreach (DataRow dr in found.Tables[0].Rows)
            {
                Console.WriteLine("  " + dr["NodeAliasPath"] + ": " + dr["DocumentName"]);
            }
        }


        /// <summary>
        /// Inserts a row of the CMS's own data; returns its ID.
        /// </summary>
        private static int InsertRow(string className, params object[] columnsAndValues)
        {
            DataClass row = new DataClass(className);
            // Arguments alternate column name and value; an odd count throws
            // IndexOutOfRangeException when reading the missing last value. Values whose column is
            // absent from the class's table are left out of the insert.
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row.SetValue((string)columnsAndValues[i], columnsAndValues[i + 1]);
            }
            row.Insert();
            // The key name comes from the class name without its four-character prefix: "cms.site"
            // gives "site" plus "ID", that is "siteID", which the case-insensitive value lookup
            // matches to the SiteID that Insert stored.
            return (int)row.GetValue(className.Substring(4) + "ID");
        }


        private static SKUInfo NewProduct(string name, double price, int taxClassId)
        {
            SKUInfo sku = new SKUInfo();
            sku.SKUName = name;
            sku.SKUPrice = price;
            sku.SKUEnabled = true;
            // The SKU is saved before the tax class is linked, because the link needs the new
            // SKUID.
            SKUInfoProvider.SetSKUInfo(sku);
            TaxClassInfoProvider.AddTaxClassToSKU(taxClassId, sku.SKUID);
            return sku;
        }
    }
}
