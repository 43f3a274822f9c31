/*
 * Tests the store's catalogue and settings providers against data that the StoreTest base sets up.
 * Covered are products, departments, manufacturers, suppliers, statuses, currencies, exchange
 * tables, tax classes, coupons, customers, addresses, and shipping and payment options. Most facts
 * save entities with a provider's Set method, read them back by ID, code name or GUID, and list
 * them with status filters. They then run CheckDependencies before and after linking another
 * entity, and delete to confirm that linked rows go too. The fixtures it uses (Hammer, Nails,
 * Coupon, Vat, Euro, Table, Jane, Post, Card, NewCart, PlaceOrder, SetCountryTax) are members of
 * StoreTest. Listing results are compared as string arrays built by the Column helpers, so the
 * order rows come back in is part of every such assertion.
 */
using System;
using System.Data;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The catalogue and the store's settings, through their providers.
    /// </summary>
    public class CatalogueTests : StoreTest
    {
        /// <summary>
        /// Saves a new product, then checks the GUID assigned on save, lookups by ID and by GUID,
        /// and two list queries. A product only counts as having dependencies once stored cart
        /// items refer to it. Deleting it must also drop its cart units, its tax class link and its
        /// coupon link.
        /// </summary>
        [Fact]
        public void Products_AreSavedWithGuidReadListedAndDeletedWithTheirLinks()
        {
            DepartmentInfo tools = NewDepartment("tools", "Tools");
            SKUInfo saw = new SKUInfo();
            saw.SKUName = "Saw";
            saw.SKUPrice = 30;
            saw.SKUDepartmentID = tools.DepartmentID;
            // SKUGUID and SKUID are read from the same object afterwards, so SetSKUInfo is
            // expected to fill them in on the instance passed to it.
            SKUInfoProvider.SetSKUInfo(saw);

            Assert.NotEqual(Guid.Empty, saw.SKUGUID);
            Assert.Equal("Saw", SKUInfoProvider.GetSKUInfo(saw.SKUID).SKUName);
            Assert.Equal(saw.SKUID, SKUInfoProvider.GetSKUInfo(saw.SKUGUID).SKUID);
            // The where and order strings are passed straight to the query. Saw at 30 passes the
            // price filter and comes first in descending order, so Nails costs less than 30. The
            // hammer is left out, so it costs 40 or more.
            Assert.Equal(new[] { "Saw", "Nails" }, Column(SKUInfoProvider.GetSKUs("SKUPrice < 40", "SKUPrice DESC"), "SKUName"));
            // Three rows: the new Saw plus the Hammer and Nails products from the base.
            Assert.Equal(3, SKUInfoProvider.GetSKUs().Tables[0].Rows.Count);
            // GetSKUList joins the department, which is why DepartmentDisplayName can be read from
            // a product row.
            Assert.Equal(new[] { "Tools" }, Column(SKUInfoProvider.GetSKUList("SKUName = 'Saw'", null), "DepartmentDisplayName"));

            // The hammer has a tax class and a coupon; a cart holds it
            ShoppingCartInfo cart = NewCart();
            // SetShoppingCartInfo gives the cart the ShoppingCartID that SetShoppingCartItems then
            // stores the items under.
            ShoppingCartInfoProvider.SetShoppingCartInfo(cart);
            // The saved cart row alone, and the hammer's existing tax class and coupon links,
            // leave CheckDependencies false. Only the stored cart items turn it true.
            Assert.False(SKUInfoProvider.CheckDependencies(Hammer.SKUID));
            ShoppingCartInfoProvider.SetShoppingCartItems(cart.ShoppingCartID, cart.CartItems);
            Assert.True(SKUInfoProvider.CheckDependencies(Hammer.SKUID));

            // Deleting the product removes the rows that point at it, as the next three checks
            // show. GetShoppingCartSKUUnits gives 0 once no item for the hammer is left in the
            // cart.
            SKUInfoProvider.DeleteSKUInfo(Hammer.SKUID);
            Assert.Null(SKUInfoProvider.GetSKUInfo(Hammer.SKUID));
            Assert.Equal(0, ShoppingCartInfoProvider.GetShoppingCartSKUUnits(Hammer.SKUID, cart.ShoppingCartID));
            Assert.False(TaxClassInfoProvider.IsTaxClassAssignedToSKU(Vat.TaxClassID, Hammer.SKUID));
            Assert.False(DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID));
        }


        /// <summary>
        /// Placing the cart from NewCart as an order creates order items for Nails, and those make
        /// CheckDependencies return true for it.
        /// </summary>
        [Fact]
        public void Products_WithOrderItems_HaveDependencies()
        {
            PlaceOrder(NewCart());

            Assert.True(SKUInfoProvider.CheckDependencies(Nails.SKUID));
        }


        /// <summary>
        /// Covers lookup by ID and code name, sorted listing, user membership and deletion. A
        /// department gains dependencies when a product is assigned to it.
        /// </summary>
        [Fact]
        public void Departments_AreSavedReadListedAndHoldUsers()
        {
            DepartmentInfo tools = NewDepartment("tools", "Tools");
            NewDepartment("garden", "Garden");

            Assert.Equal("Tools", DepartmentInfoProvider.GetDepartmentInfo(tools.DepartmentID).DepartmentDisplayName);
            // The string overload looks the department up by DepartmentName, the code name passed
            // to NewDepartment, not by display name.
            Assert.Equal(tools.DepartmentID, DepartmentInfoProvider.GetDepartmentInfo("tools").DepartmentID);
            // Sorted by DepartmentName, so 'garden' comes before 'tools'.
            Assert.Equal(new[] { "Garden", "Tools" }, Column(DepartmentInfoProvider.GetDepartments(null, "DepartmentName"), "DepartmentDisplayName"));

            // The same user is added twice. GetUserDepartments still gives a single Tools row, and
            // one removal clears membership, so the second add leaves just one link.
            DepartmentInfoProvider.AddUserToDepartment(tools.DepartmentID, UserID);
            DepartmentInfoProvider.AddUserToDepartment(tools.DepartmentID, UserID);
            Assert.True(DepartmentInfoProvider.IsUserInDepartment(tools.DepartmentID, UserID));
            Assert.Equal(new[] { "Tools" }, Column(DepartmentInfoProvider.GetUserDepartments(UserID), "DepartmentDisplayName"));
            DepartmentInfoProvider.RemoveUserFromDepartment(tools.DepartmentID, UserID);
            Assert.False(DepartmentInfoProvider.IsUserInDepartment(tools.DepartmentID, UserID));

            // No product refers to tools yet, so the check is false. Pointing the hammer at it and
            // saving flips the check to true.
            Assert.False(DepartmentInfoProvider.CheckDependencies(tools.DepartmentID));
            Hammer.SKUDepartmentID = tools.DepartmentID;
            SKUInfoProvider.SetSKUInfo(Hammer);
            Assert.True(DepartmentInfoProvider.CheckDependencies(tools.DepartmentID));

            // A department with users is deleted with their links
            DepartmentInfo garden = DepartmentInfoProvider.GetDepartmentInfo("garden");
            DepartmentInfoProvider.AddUserToDepartment(garden.DepartmentID, UserID);
            DepartmentInfoProvider.DeleteDepartmentInfo(garden.DepartmentID);
            Assert.Null(DepartmentInfoProvider.GetDepartmentInfo("garden"));
            // No departments are left for the user, so the link added to garden was deleted with
            // it. The tools link had already been removed.
            Assert.Equal(0, DepartmentInfoProvider.GetUserDepartments(UserID).Tables[0].Rows.Count);
        }


        /// <summary>
        /// Manufacturers are filtered through StatusEnum on ManufacturerEnabled: Enabled gives
        /// Acme, Disabled gives Globex, and Both gives both.
        /// </summary>
        [Fact]
        public void Manufacturers_AreSavedReadListedChangedAndDeleted()
        {
            ManufacturerInfo acme = new ManufacturerInfo();
            acme.ManufacturerDisplayName = "Acme";
            acme.ManufacturerEnabled = true;
            ManufacturerInfoProvider.SetManufacturerInfo(acme);
            ManufacturerInfo globex = new ManufacturerInfo();
            globex.ManufacturerDisplayName = "Globex";
            globex.ManufacturerEnabled = false;
            ManufacturerInfoProvider.SetManufacturerInfo(globex);

            Assert.Equal("Acme", ManufacturerInfoProvider.GetManufacturerInfo(acme.ManufacturerID).ManufacturerDisplayName);
            // No code name is set on these manufacturers, so the string overload finds Globex by
            // ManufacturerDisplayName.
            Assert.Equal(globex.ManufacturerID, ManufacturerInfoProvider.GetManufacturerInfo("Globex").ManufacturerID);
            Assert.Equal(new[] { "Acme" }, Column(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Enabled), "ManufacturerDisplayName"));
            Assert.Equal(new[] { "Globex" }, Column(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Disabled), "ManufacturerDisplayName"));
            Assert.Equal(new[] { "Acme", "Globex" }, Column(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Both), "ManufacturerDisplayName"));

            // Saving an object that already has an ID updates its row, as the read-back under the
            // same ID shows.
            globex.ManufacturerEnabled = true;
            ManufacturerInfoProvider.SetManufacturerInfo(globex);
            Assert.True(ManufacturerInfoProvider.GetManufacturerInfo(globex.ManufacturerID).ManufacturerEnabled);

            // Linking the hammer to acme makes acme's dependency check true. Globex has no
            // products and is the one deleted.
            Hammer.SKUManufacturerID = acme.ManufacturerID;
            SKUInfoProvider.SetSKUInfo(Hammer);
            Assert.True(ManufacturerInfoProvider.CheckDependencies(acme.ManufacturerID));
            Assert.True(ManufacturerInfoProvider.GetAll(acme.ManufacturerID));
            Assert.False(ManufacturerInfoProvider.CheckDependencies(globex.ManufacturerID));

            ManufacturerInfoProvider.DeleteManufacturerInfo(globex.ManufacturerID);
            Assert.Null(ManufacturerInfoProvider.GetManufacturerInfo(globex.ManufacturerID));
        }


        /// <summary>
        /// Suppliers are looked up by SupplierDisplayName. The Both list puts Old Supply before
        /// Tool Supply, which is alphabetical order and the reverse of creation order.
        /// </summary>
        [Fact]
        public void Suppliers_AreSavedReadListedByStatusAndDeleted()
        {
            SupplierInfo tools = NewSupplier("Tool Supply", true);
            SupplierInfo old = NewSupplier("Old Supply", false);

            Assert.Equal("Tool Supply", SupplierInfoProvider.GetSupplierInfo(tools.SupplierID).SupplierDisplayName);
            Assert.Equal(old.SupplierID, SupplierInfoProvider.GetSupplierInfo("Old Supply").SupplierID);
            Assert.Equal(new[] { "Tool Supply" }, Column(SupplierInfoProvider.GetAllSuppliers(StatusEnum.Enabled), "SupplierDisplayName"));
            Assert.Equal(new[] { "Old Supply", "Tool Supply" }, Column(SupplierInfoProvider.GetAllSuppliers(StatusEnum.Both), "SupplierDisplayName"));

            Hammer.SKUSupplierID = tools.SupplierID;
            SKUInfoProvider.SetSKUInfo(Hammer);
            Assert.True(SupplierInfoProvider.CheckDependencies(tools.SupplierID));
            Assert.False(SupplierInfoProvider.CheckDependencies(old.SupplierID));

            SupplierInfoProvider.DeleteSupplierInfo(old.SupplierID);
            Assert.Null(SupplierInfoProvider.GetSupplierInfo(old.SupplierID));
        }


        [Fact]
        public void InternalStatuses_AreSavedReadListedByStatusAndDeleted()
        {
            // Statuses carry an explicit order: stock gets 2 and gone gets 1. The Both list puts
            // Gone first, which agrees with both that order and the display names.
            InternalStatusInfo stock = NewInternalStatus("stock", "In stock", true, 2);
            InternalStatusInfo gone = NewInternalStatus("gone", "Gone", false, 1);

            Assert.Equal(2, InternalStatusInfoProvider.GetInternalStatusInfo(stock.InternalStatusID).InternalStatusOrder);
            Assert.Equal(gone.InternalStatusID, InternalStatusInfoProvider.GetInternalStatusInfo("gone").InternalStatusID);
            // Only gone was created disabled, so it is the single row for StatusEnum.Disabled.
            Assert.Equal(new[] { "Gone" }, Column(InternalStatusInfoProvider.GetStatuses(StatusEnum.Disabled), "InternalStatusDisplayName"));
            Assert.Equal(new[] { "Gone", "In stock" }, Column(InternalStatusInfoProvider.GetStatuses(StatusEnum.Both), "InternalStatusDisplayName"));

            // Assigning stock to the hammer and saving makes stock a dependency. gone stays unused
            // and can be deleted.
            Hammer.SKUInternalStatusID = stock.InternalStatusID;
            SKUInfoProvider.SetSKUInfo(Hammer);
            Assert.True(InternalStatusInfoProvider.CheckDependencies(stock.InternalStatusID));
            Assert.False(InternalStatusInfoProvider.CheckDependencies(gone.InternalStatusID));

            InternalStatusInfoProvider.DeleteInternalStatusInfo(gone.InternalStatusID);
            Assert.Null(InternalStatusInfoProvider.GetInternalStatusInfo("gone"));
        }


        [Fact]
        public void PublicStatuses_AreSavedReadListedByStatusAndDeleted()
        {
            // fresh is enabled and sale is disabled, so the Enabled list holds New only.
            PublicStatusInfo fresh = NewPublicStatus("new", "New", true);
            PublicStatusInfo sale = NewPublicStatus("sale", "On sale", false);

            Assert.Equal("New", PublicStatusInfoProvider.GetPublicStatusInfo(fresh.PublicStatusID).PublicStatusDisplayName);
            Assert.Equal(sale.PublicStatusID, PublicStatusInfoProvider.GetPublicStatusInfo("sale").PublicStatusID);
            Assert.Equal(new[] { "New" }, Column(PublicStatusInfoProvider.GetStatuses(StatusEnum.Enabled), "PublicStatusDisplayName"));

            // sale is disabled, yet it can still be assigned to the hammer, and once saved it
            // counts as a dependency. fresh is unused and is the one deleted.
            Hammer.SKUPublicStatusID = sale.PublicStatusID;
            SKUInfoProvider.SetSKUInfo(Hammer);
            Assert.True(PublicStatusInfoProvider.CheckDependencies(sale.PublicStatusID));
            Assert.False(PublicStatusInfoProvider.CheckDependencies(fresh.PublicStatusID));

            PublicStatusInfoProvider.DeletePublicStatusInfo(fresh.PublicStatusID);
            Assert.Null(PublicStatusInfoProvider.GetPublicStatusInfo(fresh.PublicStatusID));
        }


        /// <summary>
        /// Order statuses form a numbered sequence. None exist before the first NewOrderStatus
        /// call, so GetLastStatusOrder gives 0. After three calls they hold orders 1, 2 and 3, and
        /// the last order is 3.
        /// </summary>
        [Fact]
        public void OrderStatuses_AreSavedReadAndMovedUpAndDown()
        {
            Assert.Equal(0, OrderStatusInfoProvider.GetLastStatusOrder());
            OrderStatusInfo created = NewOrderStatus("new", "New", false);
            OrderStatusInfo paid = NewOrderStatus("paid", "Paid", true);
            OrderStatusInfo shipped = NewOrderStatus("shipped", "Shipped", true);

            Assert.Equal(3, OrderStatusInfoProvider.GetLastStatusOrder());
            Assert.Equal("Paid", OrderStatusInfoProvider.GetOrderStatusInfo(paid.StatusID).StatusDisplayName);
            Assert.Equal(shipped.StatusID, OrderStatusInfoProvider.GetOrderStatusInfo("shipped").StatusID);
            // New was created disabled, so only Paid and Shipped are listed.
            Assert.Equal(new[] { "Paid", "Shipped" }, Column(OrderStatusInfoProvider.GetStatuses(StatusEnum.Enabled), "StatusDisplayName"));
            // GetFirstEnabledStatus skips the disabled New at order 1 and returns Paid at order 2.
            Assert.Equal(paid.StatusID, OrderStatusInfoProvider.GetFirstEnabledStatus().StatusID);

            // Moving shipped up swaps it with its neighbour, giving new 1, shipped 2, paid 3.
            // Shipped is now the first enabled status.
            OrderStatusInfoProvider.MoveStatusUp(shipped.StatusID);
            Assert.Equal(new[] { "new", "shipped", "paid" }, StatusNamesInOrder());
            Assert.Equal(shipped.StatusID, OrderStatusInfoProvider.GetFirstEnabledStatus().StatusID);
            // Moving new down swaps it with shipped, giving shipped 1, new 2, paid 3.
            OrderStatusInfoProvider.MoveStatusDown(created.StatusID);
            Assert.Equal(new[] { "shipped", "new", "paid" }, StatusNamesInOrder());
        }


        /// <summary>
        /// Moving the first status up or the last status down changes nothing. Their orders stay 1
        /// and 3, and the sequence keeps its creation order.
        /// </summary>
        [Fact]
        public void OrderStatuses_AtTheEnds_StayThere()
        {
            OrderStatusInfo first = NewOrderStatus("first", "First", true);
            NewOrderStatus("middle", "Middle", true);
            OrderStatusInfo last = NewOrderStatus("last", "Last", true);

            OrderStatusInfoProvider.MoveStatusUp(first.StatusID);
            Assert.Equal(1, OrderStatusInfoProvider.GetOrderStatusInfo(first.StatusID).StatusOrder);
            OrderStatusInfoProvider.MoveStatusDown(last.StatusID);
            Assert.Equal(3, OrderStatusInfoProvider.GetOrderStatusInfo(last.StatusID).StatusOrder);

            Assert.Equal(new[] { "first", "middle", "last" }, StatusNamesInOrder());
        }


        /// <summary>
        /// Placing an order leaves shipped without dependencies. A status-history row that records
        /// a change to shipped then makes the check true.
        /// </summary>
        [Fact]
        public void OrderStatuses_UsedByOrdersOrHistory_HaveDependencies()
        {
            OrderStatusInfo paid = NewOrderStatus("paid", "Paid", true);
            OrderStatusInfo shipped = NewOrderStatus("shipped", "Shipped", true);
            OrderInfo order = PlaceOrder(NewCart());
            Assert.False(OrderStatusInfoProvider.CheckDependencies(shipped.StatusID));

            OrderStatusUserInfo change = new OrderStatusUserInfo();
            change.OrderID = order.OrderID;
            change.FromStatusID = paid.StatusID;
            change.ToStatusID = shipped.StatusID;
            OrderStatusUserInfoProvider.SetOrderStatusUserInfo(change);
            Assert.True(OrderStatusInfoProvider.CheckDependencies(shipped.StatusID));

            // A fresh status with no orders or history is created and deleted at once, then
            // confirmed gone by code name.
            OrderStatusInfoProvider.DeleteOrderStatusInfo(NewOrderStatus("spare", "Spare", false).StatusID);
            Assert.Null(OrderStatusInfoProvider.GetOrderStatusInfo("spare"));
        }


        /// <summary>
        /// Euro from the base has a rate in the base exchange table, so CheckDependencies is true
        /// for it and false for the new crown. After Euro is deleted the base table has no rates
        /// left, so its rates are removed with the currency.
        /// </summary>
        [Fact]
        public void Currencies_AreSavedReadFormattedAndDeletedWithTheirRates()
        {
            // Crown rounds to 0 decimals, uses a format with a ' Kc' suffix, and is flagged as the
            // main currency.
            CurrencyInfo crown = NewCurrency("Crown", "CZK", "{0:0.00} Kc", 0, true);

            Assert.Equal("EUR", CurrencyInfoProvider.GetCurrencyInfo(Euro.CurrencyID).CurrencyCode);
            Assert.Equal(crown.CurrencyID, CurrencyInfoProvider.GetCurrencyInfo("Crown").CurrencyID);
            // Two currencies, Euro and crown, but only Euro has a rate in an exchange table.
            Assert.Equal(2, CurrencyInfoProvider.GetAllCurrencies().Tables[0].Rows.Count);
            Assert.Equal(new[] { "Euro" }, Column(CurrencyInfoProvider.GetCurrenciesWithExchangeRate(), "CurrencyName"));
            // Crown is main through its isMain flag. After RemoveMainCurrency, no currency is
            // main.
            Assert.Equal("Crown", CurrencyInfoProvider.GetMainCurrency().CurrencyName);
            CurrencyInfoProvider.RemoveMainCurrency();
            Assert.Null(CurrencyInfoProvider.GetMainCurrency());

            // Crown rounds to whole units, so 12.5001 becomes 13. The Euro overload takes the
            // object itself, and the expected 12.3 is 12.34 kept to one decimal place.
            Assert.Equal(13, CurrencyInfoProvider.RoundTo(12.5001, crown.CurrencyID));
            Assert.Equal(12.3, CurrencyInfoProvider.RoundTo(12.34, Euro));
            // GetFormatedPrice applies CurrencyFormatString, turning 1234.5 into '1234.50 Kc'.
            // GetFormatedValue gives the number alone with two decimals, so 3.14159 becomes '3.14'
            // without the suffix.
            Assert.Equal("1234.50 Kc", CurrencyInfoProvider.GetFormatedPrice(1234.5, crown));
            Assert.Equal("3.14", CurrencyInfoProvider.GetFormatedValue(3.14159, crown));

            Assert.True(CurrencyInfoProvider.CheckDependencies(Euro.CurrencyID));
            Assert.False(CurrencyInfoProvider.CheckDependencies(crown.CurrencyID));
            CurrencyInfoProvider.DeleteCurrencyInfo(Euro.CurrencyID);
            Assert.Null(CurrencyInfoProvider.GetCurrencyInfo(Euro.CurrencyID));
            Assert.Equal(0, ExchangeTableInfoProvider.GetRatesByTableID(Table.ExchangeTableID).Tables[0].Rows.Count);
        }


        /// <summary>
        /// Rates are chosen by the validity window of their exchange table. The base table gives
        /// Euro 2 now, an expired table gives 1.5 for 30 to 10 days back, and a future table gives
        /// 3 from 10 days ahead. A date covered by no table, 100 days back, gives 1.
        /// </summary>
        [Fact]
        public void Currencies_RateAtADate_ComesFromTheTableValidThen()
        {
            ExchangeTableInfo expired = NewExchangeTable("Last month", DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-10));
            // Rate ID 0 makes SetRateByRateId add a new rate for Euro to the given table.
            ExchangeTableInfoProvider.SetRateByRateId(0, Euro.CurrencyID, 1.5, expired.ExchangeTableID);
            // DateTimeMin as ValidTo leaves the future table with no end, which is why a date 20
            // days ahead still finds its rate of 3.
            ExchangeTableInfo future = NewExchangeTable("Next month", DateTime.Now.AddDays(10), DateTimeMin);
            ExchangeTableInfoProvider.SetRateByRateId(0, Euro.CurrencyID, 3, future.ExchangeTableID);

            Assert.Equal(2, CurrencyInfoProvider.GetCurrentValidExchangeRate(Euro.CurrencyID));
            Assert.Equal(2, CurrencyInfoProvider.GetLastValidExchangeRate(Euro.CurrencyID));
            Assert.Equal(1.5, CurrencyInfoProvider.GetExchangeRate(Euro.CurrencyID, DateTime.Now.AddDays(-20)));
            Assert.Equal(3, CurrencyInfoProvider.GetExchangeRate(Euro.CurrencyID, DateTime.Now.AddDays(20)));
            Assert.Equal(1, CurrencyInfoProvider.GetExchangeRate(Euro.CurrencyID, DateTime.Now.AddDays(-100)));

            // The last valid rate keeps the newest table that has begun, even when it has ended
            Table.ExchangeTableValidTo = DateTime.Now.AddHours(-1);
            // With the base table's end moved an hour back, no table covers now, so the current
            // rate falls back to 1. The last valid rate still reads 2 from that table.
            ExchangeTableInfoProvider.SetExchangeTableInfo(Table);
            Assert.Equal(2, CurrencyInfoProvider.GetLastValidExchangeRate(Euro.CurrencyID));
            Assert.Equal(1, CurrencyInfoProvider.GetCurrentValidExchangeRate(Euro.CurrencyID));
        }


        /// <summary>
        /// A rate saved with ID 0 is created, fetched by currency and table, then updated by
        /// passing its own ID, which replaces the value rather than adding a row.
        /// </summary>
        [Fact]
        public void ExchangeTables_HoldRatesThatAreSetReadAndDeleted()
        {
            // The dollar has no rate yet, so it appears in the table's rate list only because of
            // the rate set below.
            CurrencyInfo dollar = NewCurrency("Dollar", "USD", "${0:0.00}", 2, false);
            ExchangeTableInfo older = NewExchangeTable("Older", DateTime.Now.AddDays(-5), DateTimeMin);
            ExchangeTableInfoProvider.SetRateByRateId(0, dollar.CurrencyID, 1.8, Table.ExchangeTableID);

            ExchangeRateInfo rate = ExchangeRateInfoProvider.GetExchangeRateInfo(dollar.CurrencyID, Table.ExchangeTableID);
            ExchangeTableInfoProvider.SetRateByRateId(rate.ExchagneRateID, dollar.CurrencyID, 1.9, Table.ExchangeTableID);
            Assert.Equal(1.9, ExchangeRateInfoProvider.GetExchangeRateInfo(rate.ExchagneRateID).ExchangeRateValue);
            // The rate rows carry the joined currency name and come back as Dollar, then Euro.
            Assert.Equal(new[] { "Dollar", "Euro" }, Column(ExchangeTableInfoProvider.GetRatesByTableID(Table.ExchangeTableID), "CurrencyName"));

            Assert.Equal(older.ExchangeTableID, ExchangeTableInfoProvider.GetExchangeTableInfo("Older").ExchangeTableID);
            // Older began five days ago, yet the base table is returned as the last valid one, so
            // the base table began later.
            Assert.Equal(Table.ExchangeTableID, ExchangeTableInfoProvider.GetLastValidExchangeTableInfo().ExchangeTableID);
            Assert.Equal(2, ExchangeTableInfoProvider.GetExchangeTables().Tables[0].Rows.Count);
            // ApplyExchangeRate divides by the rate, 50 / 2 = 25. A rate of 0 returns the value
            // unchanged instead of dividing.
            Assert.Equal(25, ExchangeTableInfoProvider.ApplyExchangeRate(50, 2));
            Assert.Equal(50, ExchangeTableInfoProvider.ApplyExchangeRate(50, 0));

            ExchangeRateInfoProvider.DeleteExchangeRateInfo(rate.ExchagneRateID);
            Assert.Null(ExchangeRateInfoProvider.GetExchangeRateInfo(rate.ExchagneRateID));
            // Deleting a table also removes the rates left in it, so Euro's rate there is gone
            // too.
            ExchangeTableInfoProvider.DeleteExchangeTableInfo(Table.ExchangeTableID);
            Assert.Null(ExchangeTableInfoProvider.GetExchangeTableInfo(Table.ExchangeTableID));
            Assert.Null(ExchangeRateInfoProvider.GetExchangeRateInfo(Euro.CurrencyID, Table.ExchangeTableID));
        }


        /// <summary>
        /// Tax classes hold a rate per country and link to products. Two SetCountryTax calls for
        /// the same country leave the second value, 2, as the one read back. A class counts as
        /// having dependencies only while a product is linked to it.
        /// </summary>
        [Fact]
        public void TaxClasses_HoldCountryRatesAndProducts()
        {
            TaxClassInfo eco = new TaxClassInfo();
            eco.TaxClassName = "eco";
            eco.TaxClassDisplayName = "Eco fee";
            TaxClassInfoProvider.SetTaxClassInfo(eco);

            Assert.Equal("VAT", TaxClassInfoProvider.GetTaxClassInfo(Vat.TaxClassID).TaxClassDisplayName);
            Assert.Equal(eco.TaxClassID, TaxClassInfoProvider.GetTaxClassInfo("eco").TaxClassID);
            // Two classes: vat from the base and the new eco.
            Assert.Equal(2, TaxClassInfoProvider.GetTaxClasses().Tables[0].Rows.Count);

            SetCountryTax(eco.TaxClassID, 1, true);
            SetCountryTax(eco.TaxClassID, 2, true);
            Assert.Equal(2, TaxClassInfoProvider.GetTaxClassCountryInfo(CountryID, eco.TaxClassID).TaxValue);
            DataRow country = TaxClassInfoProvider.GetTaxClassCountries(eco.TaxClassID).Tables[0].Rows[0];
            // GetTaxClassCountries joins the country, giving its display name beside TaxValue. The
            // boxed cell is compared with Equals, so it matches 2.0 only if it holds a double.
            Assert.Equal("Czechia", country["CountryDisplayName"]);
            Assert.Equal(2.0, country["TaxValue"]);

            Assert.False(TaxClassInfoProvider.CheckDependencies(eco.TaxClassID));
            TaxClassInfoProvider.AddTaxClassToSKU(eco.TaxClassID, Hammer.SKUID);
            Assert.True(TaxClassInfoProvider.IsTaxClassAssignedToSKU(eco.TaxClassID, Hammer.SKUID));
            Assert.True(TaxClassInfoProvider.CheckDependencies(eco.TaxClassID));
            // The hammer's classes, listed by TaxClassName: the new eco and the base vat.
            Assert.Equal(new[] { "eco", "vat" }, Column(TaxClassInfoProvider.GetSKUTaxClasses(Hammer.SKUID), "TaxClassName"));
            TaxClassInfoProvider.RemoveTaxClassFromSKU(eco.TaxClassID, Hammer.SKUID);
            Assert.False(TaxClassInfoProvider.IsTaxClassAssignedToSKU(eco.TaxClassID, Hammer.SKUID));

            TaxClassInfoProvider.DeleteTaxClassCountryInfo(CountryID, eco.TaxClassID);
            Assert.Null(TaxClassInfoProvider.GetTaxClassCountryInfo(CountryID, eco.TaxClassID));

            // A class with products and country rates is deleted with them
            TaxClassInfoProvider.DeleteTaxClassInfo(Vat.TaxClassID);
            Assert.Null(TaxClassInfoProvider.GetTaxClassInfo("vat"));
            // Deleting vat also drops its product links, and eco was unlinked earlier, so the
            // hammer has no tax classes left.
            Assert.Equal(0, TaxClassInfoProvider.GetSKUTaxClasses(Hammer.SKUID).Tables[0].Rows.Count);
        }


        /// <summary>
        /// With the flag false the value is a percentage, so 20 percent of 45 = 9. With the flag
        /// true it is a flat amount used as is, and a negative flat amount gives 0.
        /// </summary>
        [Fact]
        public void TaxValues_AreRelativeOrFlat()
        {
            Assert.Equal(9, TaxClassInfoProvider.GetTaxValue(45, 20, false));
            Assert.Equal(20, TaxClassInfoProvider.GetTaxValue(45, 20, true));
            Assert.Equal(0, TaxClassInfoProvider.GetTaxValue(45, -5, true));
        }


        /// <summary>
        /// The base coupon HAMMER10 is valid now and is the only coupon. The hammer is added again
        /// even though the base already links it, and it still appears as a single Hammer row.
        /// </summary>
        [Fact]
        public void DiscountCoupons_AreSavedReadAndLinkedToProducts()
        {
            Assert.Equal("HAMMER10", DiscountCouponInfoProvider.GetDiscountCouponInfo(Coupon.DiscountCouponID).DiscountCouponCode);
            Assert.Equal(Coupon.DiscountCouponID, DiscountCouponInfoProvider.GetDiscountCouponInfo("HAMMER10").DiscountCouponID);
            Assert.Single(DiscountCouponInfoProvider.GetDiscountCoupons().Tables[0].Rows);
            Assert.True(Coupon.IsValid);

            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID);
            DiscountCouponInfoProvider.AddSKUToDiscountCoupon(Nails.SKUID, Coupon.DiscountCouponID);
            Assert.Equal(new[] { "Hammer", "Nails" }, Column(DiscountCouponInfoProvider.GetCouponProducts(Coupon.DiscountCouponID), "SKUName"));
            // This overload adds a where and an order. Under a price of 20 only Nails stays, so
            // the hammer costs 20 or more.
            Assert.Equal(new[] { "Nails" }, Column(DiscountCouponInfoProvider.GetCouponProducts(Coupon.DiscountCouponID, "SKUPrice < 20", "SKUName"), "SKUName"));
            DiscountCouponInfoProvider.RemoveSKUToDiscountCoupon(Nails.SKUID, Coupon.DiscountCouponID);
            Assert.False(DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(Nails.SKUID, Coupon.DiscountCouponID));
            // For a coupon that is not excluded, being assigned means the same as being linked.
            Assert.True(DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID));
            Assert.False(DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(Nails.SKUID, Coupon.DiscountCouponID));

            // The coupon has no dependencies until a saved cart refers to it, and the cart from
            // NewCart does.
            Assert.False(DiscountCouponInfoProvider.CheckDependencies(Coupon.DiscountCouponID));
            ShoppingCartInfoProvider.SetShoppingCartInfo(NewCart());
            Assert.True(DiscountCouponInfoProvider.CheckDependencies(Coupon.DiscountCouponID));
        }


        /// <summary>
        /// An excluded coupon inverts its links: it covers the products not linked to it, so the
        /// linked hammer is not assigned and the unlinked nails are. An unknown coupon ID makes the
        /// call throw, and Assert.Throws requires exactly Exception, not a subclass.
        /// </summary>
        [Fact]
        public void DiscountCoupons_Excluded_CoverTheProductsNotLinked()
        {
            Coupon.DiscountCouponIsExcluded = true;
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);

            Assert.False(DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID));
            Assert.True(DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(Nails.SKUID, Coupon.DiscountCouponID));
            Assert.Throws<Exception>(() => DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(Nails.SKUID, 999));
        }


        /// <summary>
        /// IsValid is false once the end date has passed, and also while the start date lies ahead,
        /// even with the end date still in the future.
        /// </summary>
        [Fact]
        public void DiscountCoupons_OutsideTheirDates_AreNotValid()
        {
            Coupon.DiscountCouponValidTo = DateTime.Now.AddDays(-1);
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);
            Assert.False(DiscountCouponInfoProvider.GetDiscountCouponInfo(Coupon.DiscountCouponID).IsValid);

            Coupon.DiscountCouponValidTo = DateTime.Now.AddDays(5);
            Coupon.DiscountCouponValidFrom = DateTime.Now.AddDays(1);
            DiscountCouponInfoProvider.SetDiscountCouponInfo(Coupon);
            Assert.False(DiscountCouponInfoProvider.GetDiscountCouponInfo(Coupon.DiscountCouponID).IsValid);
        }


        /// <summary>
        /// Deleting the coupon removes its product links, so the hammer is no longer related to the
        /// old coupon ID.
        /// </summary>
        [Fact]
        public void DiscountCoupons_AreDeletedWithTheirProductLinks()
        {
            DiscountCouponInfoProvider.DeleteDiscountCouponInfo(Coupon.DiscountCouponID);

            Assert.Null(DiscountCouponInfoProvider.GetDiscountCouponInfo("HAMMER10"));
            Assert.False(DiscountCouponInfoProvider.IsSKURelatedToDiscountCoupon(Hammer.SKUID, Coupon.DiscountCouponID));
        }


        /// <summary>
        /// Jane from the base is linked to UserID, and the next user ID has no customer, so that
        /// lookup gives null. GetCustomersList joins the user, giving UserName 'jane'. An order
        /// makes Jane a dependency holder. joe is deleted together with his only address.
        /// </summary>
        [Fact]
        public void Customers_AreSavedWithGuidReadAndDeletedWithTheirAddresses()
        {
            Assert.NotEqual(Guid.Empty, Jane.CustomerGUID);
            Assert.Equal("Jane", CustomerInfoProvider.GetCustomerInfo(Jane.CustomerID).CustomerFirstName);
            Assert.Equal(Jane.CustomerID, CustomerInfoProvider.GetCustomerInfo(Jane.CustomerGUID).CustomerID);
            Assert.Equal(Jane.CustomerID, CustomerInfoProvider.GetCustomerInfoByUserId(UserID).CustomerID);
            Assert.Null(CustomerInfoProvider.GetCustomerInfoByUserId(UserID + 1));
            Assert.Single(CustomerInfoProvider.GetCustomers().Tables[0].Rows);
            Assert.Equal(new[] { "jane" }, Column(CustomerInfoProvider.GetCustomersList("CustomerLastName = 'Doe'", null), "UserName"));

            Assert.False(CustomerInfoProvider.CheckDependencies(Jane.CustomerID));
            PlaceOrder(NewCart());
            Assert.True(CustomerInfoProvider.CheckDependencies(Jane.CustomerID));

            CustomerInfo joe = new CustomerInfo();
            joe.CustomerLastName = "Joe";
            CustomerInfoProvider.SetCustomerInfo(joe);
            AddressInfo office = new AddressInfo();
            office.AddressName = "office";
            office.AddressCustomerID = joe.CustomerID;
            AddressInfoProvider.SetAddressInfo(office);
            CustomerInfoProvider.DeleteCustomerInfo(joe.CustomerID);
            Assert.Null(CustomerInfoProvider.GetCustomerInfo(joe.CustomerID));
            Assert.Null(AddressInfoProvider.GetAddressInfo(office.AddressID));
        }


        /// <summary>
        /// The customer's addresses are filtered by flags. office is billing: it shows beside home
        /// with (true, false, true) but not with (false, true, true), which gives home alone. The
        /// last flag filters on AddressEnabled: once office is disabled, true leaves home only and
        /// false gives both rows.
        /// </summary>
        [Fact]
        public void Addresses_AreSavedReadAndFilteredForTheCustomer()
        {
            AddressInfo office = new AddressInfo();
            office.AddressName = "office";
            office.AddressPersonalName = "Jane Doe";
            office.AddressLine1 = "Office Park 5";
            office.AddressLine2 = "Floor 3";
            office.AddressCity = "Brno";
            office.AddressCustomerID = Jane.CustomerID;
            office.AddressIsBilling = true;
            AddressInfoProvider.SetAddressInfo(office);

            Assert.Equal("Brno", AddressInfoProvider.GetAddressInfo(office.AddressID).AddressCity);
            // GetAddressName joins the personal name, both address lines and the city with ', '.
            Assert.Equal("Jane Doe, Office Park 5, Floor 3, Brno", AddressInfoProvider.GetAddressName(AddressInfoProvider.GetAddressInfo("office")));
            Assert.Equal(new[] { "home", "office" }, Column(AddressInfoProvider.GetAddressesForCustomer(Jane.CustomerID, true, false, true), "AddressName"));
            Assert.Equal(new[] { "home" }, Column(AddressInfoProvider.GetAddressesForCustomer(Jane.CustomerID, false, true, true), "AddressName"));

            office.AddressEnabled = false;
            AddressInfoProvider.SetAddressInfo(office);
            Assert.Equal(new[] { "home" }, Column(AddressInfoProvider.GetAddressesForCustomer(Jane.CustomerID, true, true, true), "AddressName"));
            Assert.Equal(2, AddressInfoProvider.GetAddressesForCustomer(Jane.CustomerID, true, true, false).Tables[0].Rows.Count);

            AddressInfoProvider.DeleteAddressInfo(office.AddressID);
            Assert.Null(AddressInfoProvider.GetAddressInfo("office"));
        }


        /// <summary>
        /// courier is saved without being enabled, so only Post from the base is in the Enabled
        /// list. A site name that does not exist makes the lookup throw Exception.
        /// </summary>
        [Fact]
        public void ShippingOptions_AreReadForTheSiteAndChargeUntilTheFreeLimit()
        {
            ShippingOptionInfo courier = new ShippingOptionInfo();
            courier.ShippingOptionName = "courier";
            courier.ShippingOptionDisplayName = "Courier";
            courier.ShippingOptionSiteID = SiteID;
            ShippingOptionInfoProvider.SetShippingOptionInfo(courier);

            Assert.Equal("Post", ShippingOptionInfoProvider.GetShippingOptionInfo(Post.ShippingOptionID).ShippingOptionDisplayName);
            Assert.Equal(courier.ShippingOptionID, ShippingOptionInfoProvider.GetShippingOptionInfo("courier", "shop").ShippingOptionID);
            Assert.Throws<Exception>(() => ShippingOptionInfoProvider.GetShippingOptionInfo("courier", "nosuchsite"));
            Assert.Equal(new[] { "Post" }, Column(ShippingOptionInfoProvider.GetAllShippingsForSite(SiteID, StatusEnum.Enabled), "ShippingOptionDisplayName"));
            Assert.Equal(new[] { "Courier", "Post" }, Column(ShippingOptionInfoProvider.GetAllShippingsForSite(SiteID, StatusEnum.Both), "ShippingOptionDisplayName"));
            Assert.Equal(2, ShippingOptionInfoProvider.GetShippingOptions().Tables[0].Rows.Count);

            // With a charge of 8 and a free limit of 100, a total of 99 still pays 8 and a total
            // of exactly 100 pays 0. A limit of -1 never frees shipping, even at a total of 5000.
            Assert.Equal(8, ShippingOptionInfoProvider.ApplyShippingFreeLimit(8, 99, 100));
            Assert.Equal(0, ShippingOptionInfoProvider.ApplyShippingFreeLimit(8, 100, 100));
            Assert.Equal(8, ShippingOptionInfoProvider.ApplyShippingFreeLimit(8, 5000, -1));
            // The cart from NewCart on site 'shop' is charged 8. Saving such a cart is also what
            // makes Post a dependency below.
            Assert.Equal(8, ShippingOptionInfoProvider.CalculateShipping(NewCart(), "shop"));

            Assert.False(ShippingOptionInfoProvider.CheckDependencies(Post.ShippingOptionID));
            ShoppingCartInfoProvider.SetShoppingCartInfo(NewCart());
            Assert.True(ShippingOptionInfoProvider.CheckDependencies(Post.ShippingOptionID));
            ShippingOptionInfoProvider.DeleteShippingOptionInfo(courier.ShippingOptionID);
            Assert.Null(ShippingOptionInfoProvider.GetShippingOptionInfo(courier.ShippingOptionID));
        }


        /// <summary>
        /// cash is saved without being enabled, so it is the only disabled payment option. The URL
        /// built for the NewCart cart carries amount 76 and currency EUR.
        /// </summary>
        [Fact]
        public void PaymentOptions_AreReadForTheSiteAndGiveTheGateUrl()
        {
            PaymentOptionInfo cash = new PaymentOptionInfo();
            cash.PaymentOptionName = "cash";
            cash.PaymentOptionDisplayName = "Cash";
            cash.PaymentOptionSiteID = SiteID;
            PaymentOptionInfoProvider.SetPaymentOptionInfo(cash);

            Assert.Equal("Card", PaymentOptionInfoProvider.GetPaymentOptionInfo(Card.PaymentOptionID).PaymentOptionDisplayName);
            Assert.Equal(cash.PaymentOptionID, PaymentOptionInfoProvider.GetPaymentOptionInfo("cash", "shop").PaymentOptionID);
            Assert.Equal(new[] { "Cash" }, Column(PaymentOptionInfoProvider.GetAllPaymentsForSite(SiteID, StatusEnum.Disabled), "PaymentOptionDisplayName"));
            Assert.Equal(2, PaymentOptionInfoProvider.GetPaymentOptions().Tables[0].Rows.Count);

            Assert.Equal("https://pay.example/?amount=76&currency=EUR", PaymentOptionInfoProvider.GetPaymentURL(NewCart()));
            // A null URL gives an empty string. Otherwise {%Amount%} and {%currency%} are replaced
            // with the amount and the code, even though the two macros are capitalised
            // differently.
            Assert.Equal("", PaymentOptionInfoProvider.ResolveUrlMacros(null, "EUR", 1));
            Assert.Equal("https://pay.example/Pay?merchant=AB12&amount=76&currency=EUR", PaymentOptionInfoProvider.ResolveUrlMacros("https://pay.example/Pay?merchant=AB12&amount={%Amount%}&currency={%currency%}", "EUR", 76));

            // Card becomes a dependency only once an order placed from the cart refers to it.
            Assert.False(PaymentOptionInfoProvider.CheckDependencies(Card.PaymentOptionID));
            PlaceOrder(NewCart());
            Assert.True(PaymentOptionInfoProvider.CheckDependencies(Card.PaymentOptionID));
            PaymentOptionInfoProvider.DeletePaymentOptionInfo(cash.PaymentOptionID);
            Assert.Null(PaymentOptionInfoProvider.GetPaymentOptionInfo(cash.PaymentOptionID));
        }


        #region "Helpers"

        /// <summary>
        /// Passed as ValidTo to leave an exchange table with no end date.
        /// </summary>
        private static readonly DateTime DateTimeMin = DateTime.MinValue;


        /// <summary>
        /// Sorts all order statuses, enabled and disabled, by StatusOrder through DataTable.Select
        /// with an empty filter, and returns their code names so moves can be checked as one
        /// sequence.
        /// </summary>
        private static string[] StatusNamesInOrder()
        {
            return Column(OrderStatusInfoProvider.GetStatuses(StatusEnum.Both).Tables[0].Select("", "StatusOrder"), "StatusName");
        }


        /// <summary>
        /// Saves a department with the given code and display name; the returned object holds the
        /// DepartmentID set on save.
        /// </summary>
        private static DepartmentInfo NewDepartment(string name, string displayName)
        {
            DepartmentInfo department = new DepartmentInfo();
            department.DepartmentName = name;
            department.DepartmentDisplayName = displayName;
            DepartmentInfoProvider.SetDepartmentInfo(department);
            return department;
        }


        /// <summary>
        /// Saves a supplier that has only a display name and an enabled flag, which is why tests
        /// look suppliers up by display name.
        /// </summary>
        private static SupplierInfo NewSupplier(string displayName, bool enabled)
        {
            SupplierInfo supplier = new SupplierInfo();
            supplier.SupplierDisplayName = displayName;
            supplier.SupplierEnabled = enabled;
            SupplierInfoProvider.SetSupplierInfo(supplier);
            return supplier;
        }


        /// <summary>
        /// Saves an internal status; order is the explicit InternalStatusOrder position.
        /// </summary>
        private static InternalStatusInfo NewInternalStatus(string name, string displayName, bool enabled, int order)
        {
            InternalStatusInfo status = new InternalStatusInfo();
            status.InternalStatusName = name;
            status.InternalStatusDisplayName = displayName;
            status.InternalStatusEnabled = enabled;
            status.InternalStatusOrder = order;
            InternalStatusInfoProvider.SetInternalStatusInfo(status);
            return status;
        }


        private static PublicStatusInfo NewPublicStatus(string name, string displayName, bool enabled)
        {
            PublicStatusInfo status = new PublicStatusInfo();
            status.PublicStatusName = name;
            status.PublicStatusDisplayName = displayName;
            status.PublicStatusEnabled = enabled;
            PublicStatusInfoProvider.SetPublicStatusInfo(status);
            return status;
        }


        /// <summary>
        /// roundTo is the number of decimals a price rounds to, as crown's 0 turning 12.5001 into
        /// 13 shows. isMain flags the main currency.
        /// </summary>
        private static CurrencyInfo NewCurrency(string name, string code, string format, int roundTo, bool isMain)
        {
            CurrencyInfo currency = new CurrencyInfo();
            currency.CurrencyName = name;
            currency.CurrencyCode = code;
            currency.CurrencyFormatString = format;
            currency.CurrencyRoundTo = roundTo;
            currency.CurrencyIsMain = isMain;
            CurrencyInfoProvider.SetCurrencyInfo(currency);
            return currency;
        }


        /// <summary>
        /// Pass DateTimeMin as validTo for a table with no end.
        /// </summary>
        private static ExchangeTableInfo NewExchangeTable(string name, DateTime validFrom, DateTime validTo)
        {
            ExchangeTableInfo table = new ExchangeTableInfo();
            table.ExchangeTableDisplayName = name;
            table.ExchangeTableValidFrom = validFrom;
            table.ExchangeTableValidTo = validTo;
            ExchangeTableInfoProvider.SetExchangeTableInfo(table);
            return table;
        }


        /// <summary>
        /// Returns the named column of the first table as strings, in the row order the provider
        /// gave, which the array assertions depend on.
        /// </summary>
        internal static string[] Column(DataSet ds, string column)
        {
            return Column(ds.Tables[0].Select(), column);
        }


        /// <summary>
        /// Convert.ToString turns each cell into text, and a DBNull cell becomes an empty string.
        /// </summary>
        private static string[] Column(DataRow[] rows, string column)
        {
            string[] values = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                values[i] = Convert.ToString(rows[i][column]);
            }
            return values;
        }

        #endregion
    }
}
