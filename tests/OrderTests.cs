/*
 * Checks the order providers against orders recorded from the store's cart: saving, reading,
 * filtering and listing orders, recording a status change, adding and removing items, and deleting
 * an order with its dependent rows. The invoice tests fill the site's template from an order and
 * rebuild a cart from it. They expect the prices stored on the order items, not the product's
 * current ones. Every expected amount comes from the same cart of two hammers and three boxes of
 * nails.
 */
using System;
using System.Data;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Orders with their items and status history, and the invoice.
    /// </summary>
    public class OrderTests : StoreTest
    {
        [Fact]
        public void Orders_WithItemsAndStatusHistory_AreSavedReadListedAndDeleted()
        {
            OrderStatusInfo paid = NewOrderStatus("paid", "Paid", true);
            OrderStatusInfo shipped = NewOrderStatus("shipped", "Shipped", true);
            OrderInfo order = PlaceOrder(NewCart());
            // Saving the order again with its ID set updates the same row, as the single listed
            // order confirms.
            order.OrderStatusID = paid.StatusID;
            order.OrderNote = "Leave at the door";
            OrderInfoProvider.SetOrderInfo(order);

            OrderInfo read = OrderInfoProvider.GetOrderInfo(order.OrderID);
            Assert.Equal("Leave at the door", read.OrderNote);
            // 76 is the hammers' 54 plus the nails' 18 plus 4 of shipping, in euros.
            Assert.Equal(76, read.OrderTotalPrice);
            Assert.Equal(CountryID, read.OrderCountryID);
            Assert.Single(OrderInfoProvider.GetOrders().Tables[0].Rows);
            // With a total of 76 no order matches, so the where condition is applied.
            Assert.Empty(OrderInfoProvider.GetOrders("OrderTotalPrice > 100", null).Tables[0].Rows);
            // The list joins the customer, status and currency, so their columns can be read from
            // the order row.
            DataRow listed = OrderInfoProvider.GetOrderList("OrderID = " + order.OrderID, "OrderDate").Tables[0].Rows[0];
            Assert.Equal("Doe", listed["CustomerLastName"]);
            Assert.Equal("Paid", listed["StatusDisplayName"]);
            Assert.Equal("EUR", listed["CurrencyCode"]);

            OrderStatusUserInfo change = new OrderStatusUserInfo();
            change.OrderID = order.OrderID;
            change.FromStatusID = paid.StatusID;
            change.ToStatusID = shipped.StatusID;
            change.ChangedByUserID = UserID;
            change.Date = DateTime.Now;
            OrderStatusUserInfoProvider.SetOrderStatusUserInfo(change);
            Assert.Equal(UserID, OrderStatusUserInfoProvider.GetOrderStatusUserInfo(change.OrderStatusUserID).ChangedByUserID);
            // The order's history shows the target status by its display name.
            Assert.Equal("Shipped", OrderStatusUserInfoProvider.GetOrderStatusList(order.OrderID).Tables[0].Rows[0]["ToStatusDisplayName"]);

            OrderItemInfo extra = new OrderItemInfo();
            extra.OrderItemOrderID = order.OrderID;
            extra.OrderItemSKUID = Nails.SKUID;
            extra.OrderItemUnitCount = 1;
            OrderItemInfoProvider.SetOrderItemInfo(extra);
            Assert.Equal(1, OrderItemInfoProvider.GetOrderItemInfo(extra.OrderItemID).OrderItemUnitCount);
            OrderItemInfoProvider.DeleteOrderItemInfo(extra.OrderItemID);
            Assert.Null(OrderItemInfoProvider.GetOrderItemInfo(extra.OrderItemID));

            // The order goes with its items and its status history
            OrderInfoProvider.DeleteOrderInfo(order.OrderID);
            Assert.Null(OrderInfoProvider.GetOrderInfo(order.OrderID));
            Assert.Null(OrderStatusUserInfoProvider.GetOrderStatusUserInfo(change.OrderStatusUserID));
            // After the delete nothing depends on the nails, so the order's items went with it.
            Assert.False(SKUInfoProvider.CheckDependencies(Nails.SKUID));
        }


        [Fact]
        public void OrderItems_AreDeletedAllAtOnce()
        {
            OrderInfo order = PlaceOrder(NewCart());

            OrderItemInfoProvider.DeleteAllOrderItems(order.OrderID);

            Assert.Empty(ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(order.OrderID).CartItems);
        }


        [Fact]
        public void Invoice_FillsTheSitesTemplateFromTheOrder()
        {
            OrderInfo order = PlaceOrder(NewCart());

            string invoice = OrderInfoProvider.GetInvoice(order.OrderID, SiteID);

            string address = "<table style=\"text-align: left\">\n<tr><td>Jane Doe</td></tr>\n<tr><td>Main Street 1</td></tr>\n"
                + "<tr><td>Prague</td></tr>\n<tr><td>11000</td></tr>\n<tr><td>Czechia, Bohemia</td></tr>\n</table>";
            // The same home address fills both blocks and ends with the country and state.
            Assert.Contains("BILL[" + address + "] SHIP[" + address + "]", invoice);
            // The expected date uses the current culture's short format.
            Assert.Contains("PAY[Card] NO[INV-2026-001] DATE[" + order.OrderDate.ToShortDateString() + "]", invoice);
            Assert.Contains("<th>Unit discount </th>", invoice);
            // 25 is the 50 price at the table's rate of 2, 2.5 is the coupon's 10 %, 9 is 20 % VAT
            // on 22.5 for two units, and 54 is two units of 27.
            Assert.Contains("<td style=\"text-align: left\">Hammer </td> <td>2 </td> <td>25 </td> <td>2.5 </td> <td>9 </td> <td>54 </td>", invoice);
            // The nails carry no coupon, so the discount is 0: 5 each plus 1 of VAT, times 3 is
            // 18.
            Assert.Contains("<td style=\"text-align: left\">Nails </td> <td>3 </td> <td>5 </td> <td>0 </td> <td>3 </td> <td>18 </td>", invoice);
            Assert.Contains("TOTAL[EUR 76.00]", invoice);
            // 12 of VAT is 9 from the hammers and 3 from the nails.
            Assert.Contains("<td>VAT     </td>     <td style=\"text-align: right\">EUR 12.00     </td>", invoice);
            // The organization ID shows and the tax registration ID stays empty, following the
            // site's flags.
            Assert.Contains("SHIPPING[EUR 4.00] ORG[ORG-42] TAXREG[]", invoice);
            Assert.DoesNotContain("##", invoice);

            // The cart made from the order is deleted again
            Assert.Empty(ExecuteSql("SELECT ShoppingCartID FROM COM_ShoppingCart").Rows);
        }


        [Fact]
        public void Invoice_PricesTheOrderedItemsAsOrdered()
        {
            OrderInfo order = PlaceOrder(NewCart());
            // Changing the product after the order must not change the cart rebuilt from it.
            Hammer.SKUPrice = 500;
            Hammer.SKUName = "Golden hammer";
            SKUInfoProvider.SetSKUInfo(Hammer);

            ShoppingCartInfo cart = ShoppingCartInfoProvider.GetShoppingCartInfoFromOrder(order.OrderID);
            Assert.Contains("<td style=\"text-align: left\">Hammer </td> <td>2 </td> <td>25 </td>", cart.GetInvoice());

            SKUInfo hammer = cart.GetSKUInfoFromCartItems(Hammer.SKUID);
            Assert.Equal("Hammer", hammer.SKUName);
            // The price comes from the order item, 50 in the main currency, not the new 500.
            Assert.Equal(50, hammer.SKUPrice);
            Assert.Equal(2, hammer.SKUUnits);
            Assert.Equal(order.OrderID, cart.OrderId);
            Assert.Equal(Jane.CustomerID, cart.CustomerInfoObj.CustomerID);
            Assert.Equal(76, cart.TotalPrice);
            // Assert.Throws needs exactly Exception, not a subclass, for a site the order is not
            // on.
            Assert.Throws<Exception>(() => OrderInfoProvider.GetInvoice(order.OrderID, SiteID + 1));
            // An order ID with no row gives null.
            Assert.Null(OrderInfoProvider.GetInvoice(order.OrderID + 1, SiteID));
        }
    }
}
