/*
 * Builds the store used by every cart, order and email test. The CMS rows go in through
 * InsertCmsRow; the currency, exchange table, tax class and rate, products, coupon, shipping and
 * payment options, customer and address go in through the providers, and each is kept as a field.
 * The amounts are set so that a cart from NewCart costs 76 euros, which the derived tests expect.
 * NewCart builds that cart and PlaceOrder records it as an order with one item per cart item; the
 * other helpers add tax rates, order statuses and products.
 */
using System;

using CMS.CMSEcommerce;
using CMS.Ecommerce;

namespace CMS.Tests
{
    /// <summary>
    /// A store made for the cart, order and email tests: the CMS's rows (a country with a state, a
    /// user, a site with an invoice template) and, through the providers, a currency with an
    /// exchange table, a tax class with the country's rate, two products, a coupon for the
    /// hammer, a shipping and a payment option, and a customer with an address.
    /// </summary>
    public abstract class StoreTest : DatabaseTest
    {
        /// <summary>
        /// Each ##NAME## placeholder sits in a labelled bracket so tests can find its filled value;
        /// a ## left in the invoice means a placeholder was not replaced.
        /// </summary>
        protected const string INVOICE_TEMPLATE = "BILL[##BILLINGADDRESS##] SHIP[##SHIPPINGADDRESS##] PAY[##PAYMENTOPTION##] NO[##INVOICENUMBER##] DATE[##ORDERDATE##] "
            + "LIST[##PRODUCTLIST##] TOTAL[##TOTALPRICE##] TAX[##TAXRECAPITULATION##] SHIPPING[##TOTALSHIPPING##] ORG[##ORGANIZATIONID##] TAXREG[##TAXREGISTRATIONID##]";

        /// <summary>
        /// IDs of the rows inserted straight into the CMS tables; the objects below are saved
        /// through providers and hold their assigned IDs.
        /// </summary>
        protected readonly int CountryID;
        protected readonly int StateID;
        protected readonly int UserID;
        protected readonly int SiteID;
        protected readonly CurrencyInfo Euro;
        protected readonly ExchangeTableInfo Table;
        protected readonly TaxClassInfo Vat;
        protected readonly SKUInfo Hammer;
        protected readonly SKUInfo Nails;
        protected readonly DiscountCouponInfo Coupon;
        protected readonly ShippingOptionInfo Post;
        protected readonly PaymentOptionInfo Card;
        protected readonly CustomerInfo Jane;
        protected readonly AddressInfo Home;


        protected StoreTest()
        {
            CountryID = InsertCmsRow("cms.country", "CountryDisplayName", "Czechia");
            // The state belongs to the country, so addresses print as "Czechia, Bohemia".
            StateID = InsertCmsRow("cms.state", "StateDisplayName", "Bohemia", "StateCountryID", CountryID);
            UserID = InsertCmsRow("cms.user", "UserName", "jane");
            // The site shows the organization ID but not the tax registration ID. Its
            // free-shipping limit of 1000 is far above the cart, so post is charged. The two
            // addresses are the sender and the recipient of order emails.
            SiteID = InsertCmsRow("cms.site", "SiteName", "shop", "SiteDefaultCountryID", CountryID, "SiteInvoiceTemplate", INVOICE_TEMPLATE,
                "SiteShowOrganizationID", true, "SiteShowTaxRegistrationID", false, "SiteStoreShippingFreeLimit", 1000.0,
                "SiteSendStoreEmailsFrom", "shop@example.com", "SiteSendOrderNotificationTo", "admin@example.com");

            Euro = new CurrencyInfo();
            Euro.CurrencyName = "Euro";
            Euro.CurrencyCode = "EUR";
            // Formats amounts such as 76 as "EUR 76.00".
            Euro.CurrencyFormatString = "EUR {0:0.00}";
            Euro.CurrencyRoundTo = 1;
            CurrencyInfoProvider.SetCurrencyInfo(Euro);

            // One euro is 2 units of the main currency
            Table = new ExchangeTableInfo();
            Table.ExchangeTableDisplayName = "Rates";
            // Valid from a day earlier, so the table already applies when carts are priced.
            Table.ExchangeTableValidFrom = DateTime.Now.AddDays(-1);
            ExchangeTableInfoProvider.SetExchangeTableInfo(Table);
            ExchangeTableInfoProvider.SetRateByRateId(0, Euro.CurrencyID, 2, Table.ExchangeTableID);

            Vat = new TaxClassInfo();
            Vat.TaxClassName = "vat";
            Vat.TaxClassDisplayName = "VAT";
            TaxClassInfoProvider.SetTaxClassInfo(Vat);
            // A 20 % rate, not flat, for the store's country; the hammer's 22.5 after discount
            // yields 4.5 of VAT.
            SetCountryTax(Vat.TaxClassID, 20, false);

            // Prices are in the main currency: at the rate of 2 the hammer is 25 euros and the
            // nails 5.
            Hammer = NewSku("Hammer", 50);
            Nails = NewSku("Nails", 10);
            TaxClassInfoProvider.AddTaxClassToSKU(Vat.TaxClassID, Hammer.SKUID);
            TaxClassInfoProvider.AddTaxClassToSKU(Vat.TaxClassID, Nails.SKUID);

            // 10 % off the hammer
            Coupon = new DiscountCouponInfo();
            Coupon.DiscountCouponCode = "HAMMER10";
            Coupon.DiscountCouponDisplayName = "Hammer 10 %";
            Coupon.DiscountCouponValue = 10;
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);
            // Only the hammer is linked to the coupon, so the nails get no discount.
            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID);

            Post = new ShippingOptionInfo();
            Post.ShippingOptionName = "post";
            Post.ShippingOptionDisplayName = "Post";
            // 8 in the main currency shows as EUR 4.00 of shipping.
            Post.ShippingOptionCharge = 8;
            Post.ShippingOptionEnabled = true;
            Post.ShippingOptionSiteID = SiteID;
            ShippingOptionInfoProvider.SetShippingOptionInfo(Post);

            Card = new PaymentOptionInfo();
            Card.PaymentOptionName = "card";
            Card.PaymentOptionDisplayName = "Card";
            Card.PaymentOptionEnabled = true;
            Card.PaymentOptionSiteID = SiteID;
            Card.PaymentOptionPaymentGateUrl = "https://pay.example/?amount={%amount%}&currency={%currency%}";
            PaymentOptionInfoProvider.SetPaymentOptionInfo(Card);

            Jane = new CustomerInfo();
            Jane.CustomerFirstName = "Jane";
            Jane.CustomerLastName = "Doe";
            Jane.CustomerEmail = "jane@example.com";
            Jane.CustomerUserID = UserID;
            Jane.CustomerEnabled = true;
            Jane.CustomerOrganizationID = "ORG-42";
            // Set although the site hides it, so the invoice and the email show the tax
            // registration ID empty.
            Jane.CustomerTaxRegistrationID = "TAX-7";
            CustomerInfoProvider.SetCustomerInfo(Jane);

            Home = new AddressInfo();
            Home.AddressName = "home";
            Home.AddressPersonalName = "Jane Doe";
            Home.AddressLine1 = "Main Street 1";
            Home.AddressCity = "Prague";
            Home.AddressZip = "11000";
            Home.AddressCountryID = CountryID;
            Home.AddressStateID = StateID;
            Home.AddressCustomerID = Jane.CustomerID;
            // One address serves for both billing and shipping, so both invoice blocks are the
            // same.
            Home.AddressIsBilling = true;
            Home.AddressIsShipping = true;
            AddressInfoProvider.SetAddressInfo(Home);
        }


        /// <summary>
        /// A cart of the store's site for the customer, in euros, with the coupon, post, card and
        /// the home address: two hammers and three boxes of nails.
        /// </summary>
        protected ShoppingCartInfo NewCart()
        {
            ShoppingCartInfo cart = new ShoppingCartInfo(SiteID);
            cart.ShoppingCartCustomerID = Jane.CustomerID;
            cart.ShoppingCartCurrencyID = Euro.CurrencyID;
            cart.ShoppingCartDiscountCouponID = Coupon.DiscountCouponID;
            cart.ShoppingCartShippingOptionID = Post.ShippingOptionID;
            cart.ShoppingCartPaymentOptionID = Card.PaymentOptionID;
            cart.ShoppingCartBillingAddressID = Home.AddressID;
            cart.ShoppingCartShippingAddressID = Home.AddressID;
            // Two hammers at 25, less 2.5, plus 4.5 of VAT make 54; three boxes of nails at 5 plus
            // 1 of VAT make 18; 4 of shipping brings the total to 76.
            cart.AddSKUUnitsToShoppingCart(Hammer.SKUID, 2);
            cart.AddSKUUnitsToShoppingCart(Nails.SKUID, 3);
            return cart;
        }


        /// <summary>
        /// Records an order from the cart with its items, as the CMS's checkout page does.
        /// </summary>
        protected OrderInfo PlaceOrder(ShoppingCartInfo cart)
        {
            OrderInfo order = new OrderInfo();
            order.OrderSiteID = cart.ShoppingCartSiteID;
            order.OrderCustomerID = cart.ShoppingCartCustomerID;
            order.OrderCurrencyID = cart.ShoppingCartCurrencyID;
            order.OrderDiscountCouponID = cart.ShoppingCartDiscountCouponID;
            order.OrderShippingOptionID = cart.ShoppingCartShippingOptionID;
            order.OrderPaymentOptionID = cart.ShoppingCartPaymentOptionID;
            order.OrderBillingAddressID = cart.ShoppingCartBillingAddressID;
            order.OrderShippingAddressID = cart.ShoppingCartShippingAddressID;
            order.OrderTotalPrice = cart.TotalPrice;
            order.OrderTotalTax = cart.TotalTax;
            order.OrderTotalShipping = cart.TotalShipping;
            // A fixed date and invoice number keep the expected invoice and subjects the same on
            // every run.
            order.OrderDate = new DateTime(2026, 12, 1, 10, 30, 0);
            order.OrderInvoiceNumber = "INV-2026-001";
            // The order is saved first so its new OrderID can go on each item.
            OrderInfoProvider.SetOrderInfo(order);

            foreach (SKUInfo sku in cart.CartItems)
            {
                OrderItemInfo item = new OrderItemInfo();
                item.OrderItemOrderID = order.OrderID;
                item.OrderItemSKUID = sku.SKUID;
                item.OrderItemSKUName = sku.SKUName;
                item.OrderItemUnitCount = sku.SKUUnits;
                // The item keeps the cart's name and unit price, which later invoices use even if
                // the product changes.
                item.OrderItemUnitPrice = sku.SKUPrice;
                OrderItemInfoProvider.SetOrderItemInfo(item);
            }
            return order;
        }


        /// <summary>
        /// Adds a rate for the store's country only; with isFlat false the value is a percentage,
        /// as the 20 % VAT shows.
        /// </summary>
        protected void SetCountryTax(int taxClassId, double value, bool isFlat)
        {
            TaxClassCountryInfo rate = new TaxClassCountryInfo();
            rate.TaxClassID = taxClassId;
            rate.CountryID = CountryID;
            rate.TaxValue = value;
            rate.IsFlatValue = isFlat;
            TaxClassInfoProvider.SetTaxClassCountryInfo(rate);
        }


        protected static OrderStatusInfo NewOrderStatus(string name, string displayName, bool enabled)
        {
            OrderStatusInfo status = new OrderStatusInfo();
            status.StatusName = name;
            status.StatusDisplayName = displayName;
            status.StatusEnabled = enabled;
            // Puts the new status after every existing one.
            status.StatusOrder = OrderStatusInfoProvider.GetLastStatusOrder() + 1;
            OrderStatusInfoProvider.SetOrderStatusInfo(status);
            return status;
        }


        /// <summary>
        /// Saves an enabled product with no tax class; callers add one with AddTaxClassToSKU.
        /// </summary>
        protected static SKUInfo NewSku(string name, double price)
        {
            SKUInfo sku = new SKUInfo();
            sku.SKUName = name;
            sku.SKUPrice = price;
            sku.SKUEnabled = true;
            SKUInfoProvider.SetSKUInfo(sku);
            return sku;
        }
    }
}
