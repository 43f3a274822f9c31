/*
 * Tests the shopping cart in memory and in the database, its pricing and its data contract
 * serialization. Each test works on the shop built by StoreTest: a hammer at 50 and nails at 10, a
 * 10 % coupon that covers the hammer, 20 % VAT, a euro worth 2 units of the main currency and 8 of
 * shipping, with NewCart giving 2 hammers and 3 boxes of nails in euros. Tests that change the
 * coupon, a tax or the site save that change before building the cart, so the cart's pricing reads
 * the new values.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;

using CMS.CMSEcommerce;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.SiteProvider;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The cart in memory, saved carts, pricing and serialization.
    /// </summary>
    public class CartTests : StoreTest
    {
        [Fact]
        public void Cart_InMemory_AddsFindsAndDeletesItemsAndResolvesItsParts()
        {
            ShoppingCartInfo cart = new ShoppingCartInfo(SiteID);
            Assert.Equal("shop", cart.SiteName);
            // With no billing address yet, the country of the taxes is the site's default one.
            Assert.Equal(CountryID, cart.CountryID);

            cart.AddSKUUnitsToShoppingCart(Hammer.SKUID, 2);
            cart.AddSKUUnitsToShoppingCart(Hammer.SKUID, 3);
            cart.AddSKUUnitsToShoppingCart(Nails.SKUID, 1);
            cart.AddSKUUnitsToShoppingCart(999, 1);
            // The two hammer additions merge into one item of 5 units, and SKU 999 adds nothing,
            // so two items remain.
            Assert.Equal(2, cart.CartItems.Count);
            Assert.Equal(5, cart.GetSKUInfoFromCartItems(Hammer.SKUID).SKUUnits);
            cart.DeleteShoppingCartSKU(cart.GetSKUInfoFromCartItems(Nails.SKUID));
            Assert.Null(cart.GetSKUInfoFromCartItems(Nails.SKUID));

            // Setting the user also sets the cart's user ID and finds the customer that belongs to
            // that user.
            cart.UserInfoObj = UserInfoProvider.GetUserInfo(UserID);
            Assert.Equal(UserID, cart.ShoppingCartUserID);
            Assert.Equal(Jane.CustomerID, cart.CustomerInfoObj.CustomerID);
            cart.ShoppingCartCurrencyID = Euro.CurrencyID;
            Assert.Equal("EUR", cart.CurrencyInfoObj.CurrencyCode);

            // The billing address gives the country of the taxes
            int slovakia = InsertCmsRow("cms.country", "CountryDisplayName", "Slovakia");
            // The address is saved before the cart points at it, so the cart reads the new
            // country.
            Home.AddressCountryID = slovakia;
            AddressInfoProvider.SetAddressInfo(Home);
            cart.ShoppingCartBillingAddressID = Home.AddressID;
            Assert.Equal(slovakia, cart.CountryID);
        }


        [Fact]
        public void Cart_OfACustomerWithoutUser_ResolvesTheCustomerByID()
        {
            ShoppingCartInfo cart = new ShoppingCartInfo(SiteID);
            cart.ShoppingCartCustomerID = Jane.CustomerID;

            Assert.Equal("Jane", cart.CustomerInfoObj.CustomerFirstName);
            Assert.Equal(Jane.CustomerID, cart.ShoppingCartCustomerID);
        }


        [Fact]
        public void SavedCarts_AreInsertedUpdatedLoadedWithItemsAndDeleted()
        {
            ShoppingCartInfo cart = NewCart();
            cart.UserInfoObj = UserInfoProvider.GetUserInfo(UserID);
            // The first save inserts the cart and gives it its ID; the items are saved apart, and
            // the second save updates the existing row with the note.
            ShoppingCartInfoProvider.SetShoppingCartInfo(cart);
            Assert.True(cart.ShoppingCartID > 0);
            ShoppingCartInfoProvider.SetShoppingCartItems(cart.ShoppingCartID, cart.CartItems);
            cart.ShoppingCartNote = "Ring twice";
            ShoppingCartInfoProvider.SetShoppingCartInfo(cart);

            ShoppingCartInfo byId = ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID);
            Assert.Equal("Ring twice", byId.ShoppingCartNote);
            Assert.Equal("shop", byId.SiteName);
            Assert.Equal(2, ((SKUInfo)byId.CartItems[0]).SKUUnits);
            Assert.Equal(cart.ShoppingCartID, ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartGUID).ShoppingCartID);
            ShoppingCartInfo byUser = ShoppingCartInfoProvider.GetUserShoppingCartInfo(UserID);
            Assert.Equal(cart.ShoppingCartID, byUser.ShoppingCartID);
            Assert.Equal(2, byUser.CartItems.Count);

            ShoppingCartInfoProvider.SetShoppingCartSKUUnits(cart.ShoppingCartID, Hammer.SKUID, 7);
            ShoppingCartInfoProvider.SetShoppingCartSKUUnits(cart.ShoppingCartID, Nails.SKUID, 0);
            Assert.Equal(7, ShoppingCartInfoProvider.GetShoppingCartSKUUnits(Hammer.SKUID, cart.ShoppingCartID));
            // A count of 0 leaves the saved 3 units as they were rather than removing the nails.
            Assert.Equal(3, ShoppingCartInfoProvider.GetShoppingCartSKUUnits(Nails.SKUID, cart.ShoppingCartID));
            ShoppingCartInfoProvider.DeleteShoppingCartSKU(Nails.SKUID, cart.ShoppingCartID);
            Assert.Single(ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID).CartItems);
            ShoppingCartInfoProvider.DeleteShoppingCartItems(cart.ShoppingCartID);
            Assert.Empty(ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID).CartItems);

            // Items are saved again so that deleting the cart also shows its items going:
            // afterwards their units read as 0.
            ShoppingCartInfoProvider.SetShoppingCartItems(cart.ShoppingCartID, cart.CartItems);
            ShoppingCartInfoProvider.DeleteShoppingCartInfo(cart.ShoppingCartID);
            Assert.Null(ShoppingCartInfoProvider.GetShoppingCartInfo(cart.ShoppingCartID));
            Assert.Equal(0, ShoppingCartInfoProvider.GetShoppingCartSKUUnits(Hammer.SKUID, cart.ShoppingCartID));
        }


        [Fact]
        public void SavedCarts_NotUpdatedFor30Days_AreExpired()
        {
            ShoppingCartInfo old = NewCart();
            old.ShoppingCartLastUpdate = DateTime.Now.AddDays(-31);
            ShoppingCartInfoProvider.SetShoppingCartInfo(old);
            // The second, freshly updated cart must not be returned, so the 31-day-old cart is the
            // only one expired.
            ShoppingCartInfoProvider.SetShoppingCartInfo(NewCart());

            DataSet expired = ShoppingCartInfoProvider.GetExpiredShoppingCarts();

            Assert.Equal(new[] { old.ShoppingCartID.ToString() }, CatalogueTests.Column(expired, "ShoppingCartID"));
        }


        [Fact]
        public void Pricing_AppliesTheCouponTaxesExchangeRateAndShipping()
        {
            ShoppingCartInfo cart = NewCart();

            // The totals of a cart not yet evaluated
            Assert.Equal(12, cart.TotalTax);
            // These totals already equal the ones checked below, so reading a total prices the
            // cart without another call.
            Assert.Equal(76, cart.TotalPrice);

            // Hammer: 50 less 10 % is 45, plus 20 % VAT is 54, times 2 is 108; nails: 10 plus VAT
            // is 12, times 3 is 36; in euros (2 to one) 54 and 18
            DataRow hammer = cart.ShoppingCartContentTable.Rows[0];
            // In euros the hammer's unit price is 25 and its discount 2.5; 9.0 is the line's tax
            // (2 units at 9 each is 18, halved), 54.0 its subtotal and 108.0 the same in the main
            // currency.
            Assert.Equal(new object[] { Hammer.SKUID, "Hammer", 2, 25.0, 2.5, 9.0, 54.0, 108.0 }, hammer.ItemArray);
            DataRow nails = cart.ShoppingCartContentTable.Rows[1];
            Assert.Equal(new object[] { Nails.SKUID, "Nails", 3, 5.0, 0.0, 3.0, 18.0, 36.0 }, nails.ItemArray);
            Assert.Equal(new object[] { Vat.TaxClassID, "VAT", 12.0 }, cart.ShoppingCartTaxTable.Rows[0].ItemArray);

            // 54 plus 18 gives 72 in euros and 144 in the main currency; shipping of 8 is 4 in
            // euros, and the tax is already inside the item prices, so the total is 72 plus 4.
            Assert.Equal(72, cart.TotalItemsPrice);
            Assert.Equal(144, cart.TotalItemsPriceDefaultCurrency);
            Assert.Equal(4, cart.TotalShipping);
            Assert.Equal(12, cart.TotalTax);
            Assert.Equal(76, cart.TotalPrice);
            Assert.Equal(76, cart.RoundedTotalPrice);
        }


        [Fact]
        public void Pricing_RoundsTheTotalToTheCartsCurrency()
        {
            ShoppingCartInfo cart = NewCart();
            cart.GetSKUInfoFromCartItems(Hammer.SKUID).SKUPrice = 49.99;
            // Assigning the item list back lets the cart take up the changed unit price before the
            // totals below are read.
            cart.CartItems = cart.CartItems;

            // 49.99 less 10 % plus 20 %, times 2, is 107.9784; with 36 for the nails and 8 for
            // shipping, in euros 75.9892, rounded to one decimal place
            Assert.Equal(75.9892, cart.TotalPrice, 10);
            // The euro total of 75.9892 comes out as 76.0 once rounded to the currency.
            Assert.Equal(76.0, cart.RoundedTotalPrice);

            // Without a currency: the main one, at rate 1, not rounded
            cart.ShoppingCartCurrencyID = 0;
            // Main currency total: 107.9784 plus 36 plus 8 is 151.9784, left as it is.
            Assert.Equal(1, cart.ExchangeRate);
            Assert.Equal(151.9784, cart.TotalPrice, 10);
            Assert.Equal(cart.TotalPrice, cart.RoundedTotalPrice);
        }


        [Fact]
        public void Pricing_WithAnExpiredCoupon_GivesNoDiscount()
        {
            Coupon.DiscountCouponValidTo = DateTime.Now.AddDays(-1);
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);

            ShoppingCartInfo cart = NewCart();

            Assert.Equal(0.0, cart.ShoppingCartContentTable.Rows[0]["UnitDiscount"]);
            // With the coupon past its end date the hammer keeps its full price: 50 plus 20 % is
            // 60, times 2 is 120, in euros 60.
            Assert.Equal(60.0, cart.ShoppingCartContentTable.Rows[0]["SubTotal"]);
        }


        [Fact]
        public void Pricing_WithAnExcludedCoupon_DiscountsTheOtherProducts()
        {
            Coupon.DiscountCouponIsExcluded = true;
            Coupon.DiscountCouponIsFlatValue = true;
            Coupon.DiscountCouponValue = 4;
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);

            ShoppingCartInfo cart = NewCart();

            // An excluded coupon skips the product it names, so the hammer gets no discount.
            Assert.Equal(0.0, cart.ShoppingCartContentTable.Rows[0]["UnitDiscount"]);
            // Nails: 10 less 4 is 6, plus 20 % is 7.2, times 3 is 21.6, in euros 10.8
            Assert.Equal(2.0, cart.ShoppingCartContentTable.Rows[1]["UnitDiscount"]);
            Assert.Equal(10.8, (double)cart.ShoppingCartContentTable.Rows[1]["SubTotal"], 10);
        }


        [Fact]
        public void Pricing_FlatCouponAboveThePrice_LeavesItFree()
        {
            Coupon.DiscountCouponIsFlatValue = true;
            Coupon.DiscountCouponValue = 80;
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);

            // A flat 80 off the hammer's 50 stops at 0 rather than going negative; the nails keep
            // 10 because this coupon does not cover them.
            Assert.Equal(0, ShoppingCartInfoProvider.GetSKUPriceAfterDiscount(Hammer, Coupon));
            Assert.Equal(10, ShoppingCartInfoProvider.GetSKUPriceAfterDiscount(Nails, Coupon));
        }


        [Fact]
        public void Pricing_WithAFlatTax_AddsItPerUnit()
        {
            // The tax becomes a flat 3 per unit instead of a percentage.
            SetCountryTax(Vat.TaxClassID, 3, true);

            ShoppingCartInfo cart = NewCart();

            // 3 per unit: 2 hammers and 3 boxes of nails give 15, in euros 7.5
            Assert.Equal(7.5, cart.TotalTax);
            Assert.Equal(7.5, cart.ShoppingCartTaxTable.Rows[0]["TaxClassSummary"]);
        }


        [Fact]
        public void Pricing_AboveTheSitesFreeLimit_ShipsFree()
        {
            DataClass site = new DataClass("cms.site");
            site.SetValue("SiteID", SiteID);
            // 144.0 equals the items' main-currency total of 144, and shipping is then free, so a
            // limit equal to the total counts as reached; at 144.01 the 4 euros of shipping come
            // back.
            site.SetValue("SiteStoreShippingFreeLimit", 144.0);
            site.Update();

            Assert.Equal(0, NewCart().TotalShipping);

            site.SetValue("SiteStoreShippingFreeLimit", 144.01);
            site.Update();

            Assert.Equal(4, NewCart().TotalShipping);
        }


        [Fact]
        public void Serialization_KeepsTheCartItsItemsCustomerUserAndCurrency()
        {
            ShoppingCartInfo cart = NewCart();
            cart.UserInfoObj = UserInfoProvider.GetUserInfo(UserID);
            // The cart is saved first so that it has its GUID and a user to carry through the
            // round trip.
            ShoppingCartInfoProvider.SetShoppingCartInfo(cart);

            ShoppingCartInfo copy = RoundTrip(cart);

            Assert.Equal(cart.ShoppingCartGUID, copy.ShoppingCartGUID);
            Assert.Equal("shop", copy.SiteName);
            Assert.Equal(UserID, copy.UserInfoObj.UserID);
            Assert.Equal("jane@example.com", copy.CustomerInfoObj.CustomerEmail);
            Assert.Equal("EUR", copy.CurrencyInfoObj.CurrencyCode);
            Assert.Equal(3, copy.GetSKUInfoFromCartItems(Nails.SKUID).SKUUnits);
            Assert.Equal("Nails", copy.GetSKUInfoFromCartItems(Nails.SKUID).SKUName);
            // The copy still prices to the same 76, so the items, coupon, currency and rate all
            // come through.
            Assert.Equal(76, copy.TotalPrice);
            // A cart keeps the rate it was priced with, not the current one
            cart.ExchangeRate = 3;
            // The rate is set after the first round trip, and the copy made now keeps 3 rather
            // than the currency's rate of 2.
            Assert.Equal(3, RoundTrip(cart).ExchangeRate);

            CustomerInfo customer = RoundTrip(Jane);
            Assert.Equal(Jane.CustomerGUID, customer.CustomerGUID);
            Assert.Equal("ORG-42", customer.CustomerOrganizationID);
            SKUInfo sku = RoundTrip(Hammer);
            Assert.Equal(Hammer.SKUGUID, sku.SKUGUID);
            Assert.Equal(50, sku.SKUPrice);
        }


        private static T RoundTrip<T>(T value)
        {
            // The known types let the serializer write and read the ArrayList of items and the
            // DataClass, SKU, customer, currency and user objects inside the cart; without them,
            // members holding these types cannot be serialized.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T), new Type[] { typeof(ArrayList), typeof(DataClass), typeof(SKUInfo), typeof(CustomerInfo), typeof(CurrencyInfo), typeof(UserInfo) });
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound to its start so that reading begins with what was just
                // written.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
