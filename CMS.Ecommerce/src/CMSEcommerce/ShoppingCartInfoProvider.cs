/*
 * Loads shopping carts together with their items, saves carts and individual item counts, deletes
 * carts and items, finds expired carts and prices cart contents. Every loader runs one query for
 * the cart row and a second for its items, and the private GetShoppingCartItemList turns item rows
 * into SKUInfo objects with SKUUnits set, from either cart rows or order rows.
 * EvaluateShoppingCartContent is the pricing path: it looks up tax classes and the cart's coupon,
 * prices each item through GetSKUPriceAfterDiscount, adds taxes, converts amounts with the cart's
 * exchange rate and stores the results in the cart's content and tax tables. Cart records are
 * saved only through SetShoppingCartInfo, while item rows are saved separately through
 * SetShoppingCartItems or SetShoppingCartSKUUnits.
 */
using System;
using System.Collections;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Contains methods for manipulation with ShoppingCartInfo.
    /// </summary>
    public static class ShoppingCartInfoProvider
    {
        #region "Shopping cart methods"

        /// <summary>
        /// Returns shopping cart for specified shopping cart ID. Returns null if no shopping cart is found.
        /// </summary>
        /// <param name="shoppingCartId">Shopping cart ID for which to get the object</param>
        public static ShoppingCartInfo GetShoppingCartInfo(int shoppingCartId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ShoppingCartInfo result = null;
            // Parameter rows hold the name in column 0 and the value in column 1; column 2 is not
            // set.
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@Id";
            parameters[0, 1] = shoppingCartId;

            DataSet ds = cn.ExecuteQuery("ecommerce.shoppingcart.select", parameters);

            // Fill the structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Items are loaded only when the cart row exists, by a second query on the same
                // ID; a missing cart returns null without querying items.
                result = new ShoppingCartInfo(ds.Tables[0].Rows[0]);
                DataSet items = GetShoppingCartItems(shoppingCartId);
                result.CartItems = GetShoppingCartItemList(items);
            }

            return result;
        }


        /// <summary>
        /// Returns shopping cart for specified shopping cart GUID. Returns null if no shopping cart is found.
        /// </summary>
        /// <param name="shoppingCartGUID">Shopping cart GUID for which to get the object</param>
        public static ShoppingCartInfo GetShoppingCartInfo(Guid shoppingCartGUID)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ShoppingCartInfo result = null;
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartGUID";
            parameters[0, 1] = shoppingCartGUID;

            DataSet ds = cn.ExecuteQuery("ecommerce.shoppingcart.selectbyGUID", parameters);

            // Fill the structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new ShoppingCartInfo(ds.Tables[0].Rows[0]);
                // Items are fetched by the GUID as well, so this overload never needs the numeric
                // cart ID.
                DataSet items = GetShoppingCartItems(shoppingCartGUID);
                result.CartItems = GetShoppingCartItemList(items);
            }

            return result;
        }


        /// <summary>
        /// Returns shopping cart of specified user. Returns null if no shopping cart is found.
        /// </summary>
        /// <param name="userId">User ID to which the requested cart belongs</param>
        public static ShoppingCartInfo GetUserShoppingCartInfo(int userId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ShoppingCartInfo result = null;
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartUserID";
            parameters[0, 1] = userId;

            DataSet ds = cn.ExecuteQuery("ecommerce.shoppingcart.selectbyUserID", parameters);

            // Fill the structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new ShoppingCartInfo(ds.Tables[0].Rows[0]);
                // Items are read by user ID rather than by the cart's ID, and the cart itself is
                // built from the first returned row only.
                DataSet items = GetUserShoppingCartItems(userId);
                result.CartItems = GetShoppingCartItemList(items);
            }

            return result;  
        }


        /// <summary>
        /// Converts the shopping cart of specified order to a ShoppingCartInfo object.
        /// </summary>
        /// <param name="orderId">Order ID</param>
        public static ShoppingCartInfo GetShoppingCartInfoFromOrder(int orderId)
        {
            OrderInfo oi = null;
            ShoppingCartInfo cart = null;


            // An unknown order gives null and nothing is saved.
            oi = OrderInfoProvider.GetOrderInfo(orderId);
            if (oi != null)
            {
                // Create new shopping cart and fill its content
                cart = new ShoppingCartInfo(oi.OrderSiteID);
                cart.OrderId = oi.OrderID;
                cart.ShoppingCartCustomerID = oi.OrderCustomerID;
                cart.ShoppingCartCurrencyID = oi.OrderCurrencyID;
                cart.ShoppingCartPaymentOptionID = oi.OrderPaymentOptionID;
                cart.ShoppingCartShippingOptionID = oi.OrderShippingOptionID;
                cart.ShoppingCartDiscountCouponID = oi.OrderDiscountCouponID;
                cart.ShoppingCartBillingAddressID = oi.OrderBillingAddressID;
                cart.ShoppingCartShippingAddressID = oi.OrderShippingAddressID;

                // Item rows come from the order, so GetShoppingCartItemList takes the order's
                // stored unit count, name and unit price instead of the SKU's current values.
                DataSet items = GetShoppingCartItemsFromOrder(orderId);
                cart.CartItems = GetShoppingCartItemList(items);
                // Only the cart record is saved here; the items stay in CartItems in memory and
                // are not written as cart item rows.
                SetShoppingCartInfo(cart);
            }

            return cart;
        }


        /// <summary>
        /// Sets (inserts or updates) specified shopping cart.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart to set</param>
        public static void SetShoppingCartInfo(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                // Check if the original cart has been deleted
                if (shoppingCart.ShoppingCartID > 0)
                {
                    ShoppingCartInfo original = GetShoppingCartInfo(shoppingCart.ShoppingCartID);
                    if (original == null)
                    {
                        shoppingCart.ShoppingCartID = 0;
                    }
                }

                // Update existing shopping cart
                if (shoppingCart.ShoppingCartID > 0)
                {
                    shoppingCart.DataClass.Update();
                }
                // Insert new shopping cart
                else
                {
                    shoppingCart.DataClass.Insert();
                }

                return;
            }

            // A null cart throws.
            throw new Exception("[ShoppingCartInfoProvider.SetShoppingCartInfo]: No ShoppingCartInfo object set.");
        }


        /// <summary>
        /// Deletes specified shopping cart with contained SKUs.
        /// </summary>
        /// <param name="shoppingCartId">shopping cart id</param>
        public static void DeleteShoppingCartInfo(int shoppingCartId)
        {
            ShoppingCartInfo shoppingCartObj = ShoppingCartInfoProvider.GetShoppingCartInfo(shoppingCartId);
            // A cart that cannot be loaded is left alone, so its item rows are not deleted either;
            // otherwise the items are removed before the cart record, so no item rows remain for a
            // cart that is gone.
            if (shoppingCartObj != null)
            {
                // Delete SKUs in cart
                ShoppingCartInfoProvider.DeleteShoppingCartItems(shoppingCartId);

                // Delete shopping cart
                shoppingCartObj.DataClass.Delete();
            }
        }


        /// <summary>
        /// Deletes all items in shopping cart.
        /// </summary>
        /// <param name="cartId">shopping cart Id</param>        
        public static void DeleteShoppingCartItems(int cartId)
        {
            // Get the cart Units           
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartID";
            parameters[0, 1] = cartId;

            // Removes every item row of the cart in one query; the cart record itself stays.
            cn.ExecuteQuery("ecommerce.shoppingcart.deleteItems", parameters);
        }


        /// <summary>
        /// Inserts / Updates cart SKUs to database.
        /// </summary>
        /// <param name="cartId">cart ID</param>
        /// <param name="cartItems">Cart items list</param>
        public static void SetShoppingCartItems(int cartId, ArrayList cartItems)
        {
            if (cartItems != null)
            {
                // Entries that are not SKUInfo are skipped; each SKU is written with its own
                // SKUUnits, and entries with zero or fewer units change nothing in the database.
                foreach (object item in cartItems)
                {
                    if (item is SKUInfo)
                    {
                        SetShoppingCartSKUUnits(cartId, ((SKUInfo)item).SKUID, ((SKUInfo)item).SKUUnits);
                    }
                }
            }
        }


        /// <summary>
        /// Inserts / Updates cart SKUs to database.
        /// </summary>
        /// <param name="cartId">cart ID</param>
        /// <param name="SKUId">SKU Id</param>
        /// <param name="SKUunits">SKU units</param>
        public static void SetShoppingCartSKUUnits(int cartId, int SKUId, int SKUunits)
        {
            // A count of zero or less is ignored, so this never removes or zeroes an existing
            // item; DeleteShoppingCartSKU does that.
            if (SKUunits > 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();
                object[,] parameters = new object[3, 3];

                parameters[0, 0] = "@ShoppingCartID";
                parameters[0, 1] = cartId;
                parameters[1, 0] = "@SKUID";
                parameters[1, 1] = SKUId;
                parameters[2, 0] = "@SKUUnits";
                parameters[2, 1] = SKUunits;

                // A stored count above zero means the row exists and is updated, replacing the
                // count rather than adding to it; otherwise a new row is inserted. E.g. setting 3
                // units where 2 are stored leaves the row at 3.
                if (ShoppingCartInfoProvider.GetShoppingCartSKUUnits(SKUId, cartId) > 0)
                {
                    // Update existing cart SKU
                    cn.ExecuteQuery("ecommerce.shoppingcart.updateCartSKUUnits", parameters);
                }
                else
                {
                    // Insert new cart SKU
                    cn.ExecuteQuery("ecommerce.shoppingcart.insertCartSKUUnits", parameters);
                }
            }
        }


        /// <summary>
        /// Gets number of  SKU units from shopping carts.
        /// </summary>
        /// <param name="SKUId">SKU ID</param>
        /// <param name="cartId">Cart Id</param>
        public static int GetShoppingCartSKUUnits(int SKUId, int cartId)
        {
            // Get the cart Units
            int result = 0;
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[2, 3];

            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = SKUId;
            parameters[1, 0] = "@ShoppingCartID";
            parameters[1, 1] = cartId;

            DataSet ds = cn.ExecuteQuery("ecommerce.shoppingcart.selectCartSKUUnits", parameters);

            // Get the count
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Reads SKUUnits from the first row; when the SKU is not in the cart the result
                // stays 0.
                result = Convert.ToInt32(ds.Tables[0].Rows[0]["SKUUnits"]);
            }

            return result;
        }


        /// <summary>
        /// Deletes cart SKU from database.
        /// </summary>
        /// <param name="SKUId">SKU ID</param>
        /// <param name="cartId">cart ID</param>
        public static void DeleteShoppingCartSKU(int SKUId, int cartId)
        {
            // Get the cart Units            
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[2, 3];

            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = SKUId;
            parameters[1, 0] = "@ShoppingCartID";
            parameters[1, 1] = cartId;

          // Removes this SKU's row from the given cart, whatever its count.
          cn.ExecuteQuery("ecommerce.shoppingcart.deleteCartSKU", parameters);
        }


        /// <summary>
        /// Returns expired shopping carts. Carts are expired when their ShoppingCartLastUpdate time is older than 30 days.
        /// </summary>
        public static DataSet GetExpiredShoppingCarts()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartLastUpdate";
            // The cutoff is the local current time minus 30 days, taken at the moment of the call,
            // and is passed to selectexpired as @ShoppingCartLastUpdate.
            parameters[0, 1] = DateTime.Now.AddDays(-30); // shopping carts are expired after 30 days

            return cn.ExecuteQuery("ecommerce.shoppingcart.selectexpired", parameters);
        }


        /// <summary>
        /// Gets the price of specified SKU after applying discount coupon reductions.
        /// </summary>
        /// <param name="sku">SKU information object</param>
        /// <param name="dci">Discount coupon information object</param>
        public static double GetSKUPriceAfterDiscount(SKUInfo sku, DiscountCouponInfo dci)
        {
            if (sku != null)
            {
                // Apply discount coupon
                if ((dci != null) && dci.IsValid && (dci.DiscountCouponValue > 0) && (DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon(sku.SKUID, dci.DiscountCouponID)))
                {
                    double discountedPrice = 0;
                    // Flat coupons subtract their value: price 50 with value 10 gives 40.
                    // Percentage coupons scale the price: price 50 with value 10 gives 50 × 0.9 = 45.
                    if (dci.DiscountCouponIsFlatValue)
                    {
                        // Flat total discount value
                        discountedPrice = sku.SKUPrice - dci.DiscountCouponValue;
                    }
                    else
                    {
                        // Relative discount value
                        discountedPrice = sku.SKUPrice * (1 - dci.DiscountCouponValue / 100);
                    }                    

                    // A flat coupon larger than the price would go negative, e.g. price 5 with
                    // value 10 gives -5, so the price is clamped to 0.
                    if (discountedPrice < 0)
                    {
                        discountedPrice = 0;
                    }
                    return discountedPrice;
                }
                else
                {
                    return sku.SKUPrice;
                }                
            }

            // A null SKU prices at 0.
            return 0;
        }


        /// <summary>
        /// Fills shopping cart tables with content based on cart values.
        /// </summary>
        /// <param name="shoppingCart">Shopping cart</param>
        public static void EvaluateShoppingCartContent(ShoppingCartInfo shoppingCart)
        {
            // Check parameters
            if (shoppingCart == null)
            {
                // A null cart throws before any table is built.
                throw new Exception("[ShoppingCartInfoProvider.EvaluateShoppingCartContent]: No shopping cart given.");
            }

            // Create blank table for cart calculations
            DataTable cartTable = ShoppingCartInfo.CreateContentTable();

            // Create blank tax table
            DataTable taxTable = ShoppingCartInfo.CreateTaxTable();

            // Evaluate the cart
            if ((shoppingCart.CartItems != null) && (shoppingCart.CartItems.Count > 0))
            {
                // Get tax classes for items in cart                
                DataSet dsTax = TaxClassInfoProvider.GetTaxClassesForCart(shoppingCart);
                DataView taxView = null;
                // With no tax rows, taxView stays null and items are priced without tax.
                if (!DataHelper.DataSourceIsEmpty(dsTax))
                {
                    taxView = dsTax.Tables[0].DefaultView;
                }

                // Get coupon
                DiscountCouponInfo dci = null;
                if (shoppingCart.ShoppingCartDiscountCouponID > 0)
                {
                    dci = DiscountCouponInfoProvider.GetDiscountCouponInfo(shoppingCart.ShoppingCartDiscountCouponID);
                    // An invalid coupon is dropped here, so no item gets a coupon reduction;
                    // GetSKUPriceAfterDiscount checks validity again as well.
                    if ((dci != null) && !dci.IsValid)
                    {
                        dci = null;
                    }
                }

                // Evaluate content
                foreach (SKUInfo sku in shoppingCart.CartItems)
                {
                    // Get original amount
                    double itemOriginalPrice = sku.SKUPrice;

                    // Apply discount coupon
                    double itemApplicableValue = GetSKUPriceAfterDiscount(sku, dci);

                    // Discount amount
                    double discount = itemOriginalPrice - itemApplicableValue;

                    // Amount after discount, to which the item's taxes are added
                    double itemPriceWithTax = itemApplicableValue;

                    // Evaluate tax
                    if (taxView != null)
                    {
                        // The shared view is refiltered for each SKU, so only that SKU's tax rows
                        // are visited. Each tax is computed on the discounted pre-tax price
                        // itemApplicableValue, not on the running total, so several taxes do not
                        // compound on each other.
                        taxView.RowFilter = "SKUID = " + sku.SKUID.ToString();
                        foreach (DataRowView row in taxView)
                        {
                            // A missing TaxValue reads as 0 and a missing IsFlatValue as false.
                            double taxRate = ValidationHelper.GetDouble(row["TaxValue"], 0);
                            bool isFlat = ValidationHelper.GetBoolean(row["IsFlatValue"], false);

                            // Get tax
                            double taxValue = TaxClassInfoProvider.GetTaxValue(itemApplicableValue, taxRate, isFlat);

                            // Add tax to price after discount                            
                            itemPriceWithTax += taxValue;

                            // Aggregate the tax: the tax for all units of the item, converted with the
                            // cart's exchange rate, is added to the tax table against its tax row.
                            ShoppingCartInfo.AddTaxSummary(taxTable, row.Row, ExchangeTableInfoProvider.ApplyExchangeRate(taxValue * sku.SKUUnits, shoppingCart.ExchangeRate));
                        }
                    }

                    // Calculate prices for current units count
                    double price = itemPriceWithTax * sku.SKUUnits;
                    // price is the taxed per-unit price times the units, e.g. discounted price 40
                    // plus taxes of 6 gives 46, and 46 × 3 units = 138 before conversion.
                    double priceDefaultCurrency = price;
                    // With the same numbers this is the tax added per unit times the units: (46 −
                    // 40) × 3 = 18.
                    double totalTax = (itemPriceWithTax - itemApplicableValue) * sku.SKUUnits;

                    // Convert prices;
                    price = ExchangeTableInfoProvider.ApplyExchangeRate(price, shoppingCart.ExchangeRate);
                    // Money amounts are converted with the cart's ExchangeRate just before the row
                    // is built; discount is the per-unit coupon reduction, the original price
                    // minus the discounted price.
                    totalTax = ExchangeTableInfoProvider.ApplyExchangeRate(totalTax, shoppingCart.ExchangeRate);
                    discount = ExchangeTableInfoProvider.ApplyExchangeRate(discount, shoppingCart.ExchangeRate);
                    itemOriginalPrice = ExchangeTableInfoProvider.ApplyExchangeRate(itemOriginalPrice, shoppingCart.ExchangeRate);

                    // Add item to cart content
                    DataRow dr = shoppingCart.CreateShoppingCartContentRow(cartTable, sku, itemOriginalPrice, discount, totalTax, price, priceDefaultCurrency);
                    // One content row is added per cart item, in CartItems order.
                    cartTable.Rows.Add(dr);
                }

                // Assign tables
                shoppingCart.ShoppingCartContentTable = cartTable;
                // The tables are assigned only when the cart has items; for an empty or null item
                // list the previously assigned tables are left unchanged.
                shoppingCart.ShoppingCartTaxTable = taxTable;
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Reads the item rows of the cart owned by the given user, keyed by user ID.
        /// </summary>
        private static DataSet GetUserShoppingCartItems(int userId)
        {
            // Get the cart items
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartUserID";
            parameters[0, 1] = userId;

            return cn.ExecuteQuery("ecommerce.shoppingcart.selectItemsByUserId", parameters);
        }


        private static DataSet GetShoppingCartItems(Guid cartGUID)
        {
            // Get the cart items
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartGUID";
            parameters[0, 1] = cartGUID;

            return cn.ExecuteQuery("ecommerce.shoppingcart.selectItemsByGUID", parameters);
        }


        private static DataSet GetShoppingCartItems(int cartId)
        {
            // Get the cart items
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ShoppingCartID";
            parameters[0, 1] = cartId;

            return cn.ExecuteQuery("ecommerce.shoppingcart.selectItems", parameters);
        }


        private static DataSet GetShoppingCartItemsFromOrder(int orderId)
        {
            // Get the cart items
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@OrderID";
            parameters[0, 1] = orderId;

            return cn.ExecuteQuery("ecommerce.shoppingcart.selectItemsByOrderID", parameters);
        }


        /// <summary>
        /// Builds SKUInfo objects from item rows. The unit column is chosen once from the table's
        /// columns: OrderItemUnitCount marks order rows, whose stored name and unit price replace
        /// the SKU's current values; otherwise SKUUnits from cart rows is used. Rows whose count
        /// reads as zero or less are left out, and an empty data set gives an empty list, never
        /// null.
        /// </summary>
        private static ArrayList GetShoppingCartItemList(DataSet dsItems)
        {
            ArrayList skuList = new ArrayList();
            // Fill the array list            
            if (!DataHelper.DataSourceIsEmpty(dsItems))
            {
                string units = "";
                bool loadOrderData = false;

                if (dsItems.Tables[0].Columns.Contains("OrderItemUnitCount"))
                {
                    // Get number of units from common column
                    loadOrderData = true;
                    units = "OrderItemUnitCount";
                }
                else if (dsItems.Tables[0].Columns.Contains("SKUUnits"))
                {
                    // Get number of units from the cart table
                    units = "SKUUnits";
                }

                foreach (DataRow row in dsItems.Tables[0].Rows)
                {
                    SKUInfo sku = new SKUInfo(row);

                    // Load specific data from order
                    if (loadOrderData)
                    {
                        // The SKU's current name and price are passed as defaults for when the
                        // order values cannot be read.
                        sku.SKUName = ValidationHelper.GetString(DataHelper.GetDataRowValue(row, "OrderItemSKUName"), sku.SKUName);
                        sku.SKUPrice = ValidationHelper.GetDouble(DataHelper.GetDataRowValue(row, "OrderItemUnitPrice"), sku.SKUPrice);
                    }
                    sku.SKUUnits = ValidationHelper.GetInteger(DataHelper.GetDataRowValue(row, units), 0);

                    if (sku.SKUUnits > 0)
                    {
                        skuList.Add(sku);
                    }
                }
            }
            return skuList;
        }

        #endregion
    }
}
