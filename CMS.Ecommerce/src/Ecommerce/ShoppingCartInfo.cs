/*
 * Holds one shopping cart. Persisted columns live in a DataClass keyed by column name. Cart items,
 * the linked customer, user and currency objects, a content table, a tax table and several money
 * totals are kept in fields and computed on first read. Setters that change what prices depend on
 * (items, coupon, currency, country, exchange rate) clear both tables, and clearing the content
 * table marks every total as NOT_KNOWN, so the next read re-evaluates the cart and re-sums its
 * rows. Custom serialization writes the data class together with the cached objects and totals.
 * The deserialization constructor restores them in an order that leaves the restored totals in
 * place, and helper methods build the table layouts, add SKUs by quantity and fill an invoice
 * template.
 */
using System;
using System.Data;
using System.Collections;
using System.Runtime.Serialization;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.SiteProvider;
using CMS.EmailEngine;
using CMS.CMSEcommerce;


namespace CMS.Ecommerce
{
    /// <summary>
    /// ShoppingCartInfo data container class.
    /// </summary>
    [Serializable]
    public class ShoppingCartInfo : ISerializable
    {
        #region "Variables"
        
        /// <summary>
        /// Shopping cart items list.
        /// </summary>
        private ArrayList mCartItems = new ArrayList();
        /// <summary>
        /// Backing store for every ShoppingCart* column. Each constructor creates it or takes it
        /// from serialized data, and all column properties read and write through it, so it must be
        /// set before any of them is used.
        /// </summary>
        private DataClass mDataClass = null;
        private int mCountryID = 0;
        /// <summary>
        /// Cached totals start at NOT_KNOWN and are filled on first read. Assigning the content
        /// table, including assigning null, puts all four back to NOT_KNOWN.
        /// </summary>
        private double mTotalTax = NOT_KNOWN;
        private double mTotalItemsPrice = NOT_KNOWN;
        private double mTotalItemsPriceDefaultCurrency = NOT_KNOWN;
        private double mTotalShipping = NOT_KNOWN;
        private int mOrderId;
        private CustomerInfo mCustomerInfoObj = null;
        /// <summary>
        /// Cached rate that stays NOT_KNOWN until ExchangeRate is read, then holds the currency's
        /// last valid rate or 1.
        /// </summary>
        private double mExchangeRate = NOT_KNOWN;
        private UserInfo mUserInfoObj = null;
        private CurrencyInfo mCurrencyInfoObj = null;
        /// <summary>
        /// Both tables are built lazily through
        /// ShoppingCartInfoProvider.EvaluateShoppingCartContent while they are null, so setting
        /// them to null is how the class invalidates computed prices.
        /// </summary>
        private DataTable mShoppingCartContentTable = null;
        private DataTable mShoppingCartTaxTable = null;
        /// <summary>
        /// Sentinel for cached values that are not computed yet. A computed total of exactly -1.0
        /// equals it, so such a value is recomputed on every read.
        /// </summary>
        public const double NOT_KNOWN = -1.0;
        /// <summary>
        /// Starts as an empty string, and the constructors replace it with the name of the cart's
        /// site when that site is found.
        /// </summary>
        private string mSiteName = "";
        #endregion


        #region "Properties"

        /// <summary>
        /// Data class holding the data.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return this.mDataClass;
            }
        }


        /// <summary>
        /// Shopping cart items list.
        /// </summary>
        public ArrayList CartItems
        {
            get
            {
                return this.mCartItems;
            }
            set
            {
                this.mCartItems = value;
                // Replacing the list invalidates the derived tables. Clearing the content table
                // also resets the cached totals through its setter.
                this.ShoppingCartContentTable = null;   
                this.ShoppingCartTaxTable = null;
            }
        }




        #region "Properties - Data Class Getters/Setters"

        /// <summary>
        /// Shipping option unique identificator.
        /// </summary>
        public virtual int ShoppingCartShippingOptionID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartShippingOptionID"), 0);
            }
            set
            {
                // Zero, or any value ValidationHelper maps to 0, is stored as null, so the cart
                // has no shipping option rather than option 0. The getter turns null back into 0.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartShippingOptionID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartShippingOptionID", value);
                }
                // Only shipping depends on the option, so only the shipping total is reset; item
                // prices and both tables stay cached.
                this.mTotalShipping = NOT_KNOWN;
            }
        }


        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartDiscountCouponID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartDiscountCouponID"), 0);
            }
            set
            {
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartDiscountCouponID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartDiscountCouponID", value);
                }
                // A coupon changes the row discounts, so both tables are dropped and all totals
                // become NOT_KNOWN.
                this.ShoppingCartContentTable = null;
                this.ShoppingCartTaxTable = null;
            }
        }
        
        /// <summary>
        /// Customer unique identificator.
        /// </summary>
        public virtual int ShoppingCartCustomerID
        {
            get
            {
                // Get customer ID from the associated customer
                CustomerInfo ci = this.CustomerInfoObj;
                // The ID comes from the customer object, which CustomerInfoObj may resolve from
                // the current user while writing ShoppingCartCustomerID back into the data class.
                // Reading this property can therefore query the database.
                if (ci != null)
                {
                    return ci.CustomerID;
                }
                
                return 0;
            }
            set
            {
                // Drops the cached customer so the next CustomerInfoObj read resolves it again.
                // That getter tries the signed-in user's customer before the stored ID.
                this.mCustomerInfoObj = null;

                // Zero and negative IDs are stored as null.
                if (value <= 0)
                {
                    this.DataClass.SetValue("ShoppingCartCustomerID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartCustomerID", value);
                }
            }
        }
        

        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartBillingAddressID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartBillingAddressID"), 0);
            }
            set
            {
                // The country is taken from the billing address, so resetting it to 0 makes
                // CountryID look it up again. Through its setter, this also clears both tables.
                this.CountryID = 0;
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartBillingAddressID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartBillingAddressID", value);
                }
            }
        }
        

        /// <summary>
        /// Shopping cart GUID.
        /// </summary>
        public virtual Guid ShoppingCartGUID
        {
            get
            {
                return ValidationHelper.GetGuid(this.DataClass.GetValue("ShoppingCartGUID"), Guid.Empty);
            }
            set
            {
                this.DataClass.SetValue("ShoppingCartGUID", value);
            }
        }
        

        /// <summary>
        /// Shopping cart modification date.
        /// </summary>
        public virtual DateTime ShoppingCartLastUpdate
        {
            get
            {
                // A missing value reads as DateTimePicker.NOT_SELECTED.
                return ValidationHelper.GetDateTime(this.DataClass.GetValue("ShoppingCartLastUpdate"), DateTimePicker.NOT_SELECTED);
            }
            set
            {
                this.DataClass.SetValue("ShoppingCartLastUpdate", value);
            }
        }
        

        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartID"), 0);
            }
            set
            {
                this.DataClass.SetValue("ShoppingCartID", value);
            }
        }
        

        /// <summary>
        /// Shopping cart currency ID.
        /// </summary>
        public virtual int ShoppingCartCurrencyID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartCurrencyID"), 0);
            }
            set
            {
                // Same rule as the other ID columns: 0 is stored as null.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartCurrencyID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartCurrencyID", value);
                }
                // A currency change invalidates everything priced in it: the cached currency
                // object, both tables (and so all totals) and the exchange rate, which is re-read
                // from the new currency on next use.
                this.mCurrencyInfoObj = null;
                this.ShoppingCartContentTable = null;
                this.ShoppingCartTaxTable = null;
                this.mExchangeRate = NOT_KNOWN;
            }
        
        }
        
        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartShippingAddressID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartShippingAddressID"), 0);
            }
            set
            {
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartShippingAddressID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartShippingAddressID", value);
                }
            }
        }
        
        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartPaymentOptionID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartPaymentOptionID"), 0);
            }
            set
            {
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    this.DataClass.SetValue("ShoppingCartPaymentOptionID", null);
                }
                else
                {
                    this.DataClass.SetValue("ShoppingCartPaymentOptionID", value);
                }
            }
        }


        /// <summary>
        /// Unique site ID.
        /// </summary>
        public virtual int ShoppingCartSiteID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartSiteID"), 0);
            }
            set
            {
                // Only the column changes; SiteName keeps the name resolved by the constructor.
                this.DataClass.SetValue("ShoppingCartSiteID", value);
            }
        }

        
        /// <summary>
        /// Shopping cart note.
        /// </summary>
        public virtual string ShoppingCartNote
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("ShoppingCartNote"), "");
            }
            set
            {
                this.DataClass.SetValue("ShoppingCartNote", value);
            }
        }

        #endregion


        /// <summary>
        /// The country ID used for tax calculations. If not set, obtained from information about customer or site.
        /// </summary>
        public int CountryID
        {
            get
            {
                // When no country is cached, the billing address country is tried first, but only
                // if a customer is linked; the site's default country comes next. Whichever is
                // found first is cached in mCountryID.
                if (this.mCountryID == 0)
                {
                    // take country from the customer's billing address
                    CustomerInfo ci = this.CustomerInfoObj;
                    if (ci != null)
                    {
                        // The address is looked up by the cart's own billing address ID. The
                        // customer check only gates this lookup.
                        AddressInfo ai = AddressInfoProvider.GetAddressInfo(this.ShoppingCartBillingAddressID);
                        if (ai != null)
                        {
                            this.mCountryID = ai.AddressCountryID;
                        }
                    }
                }
                // Example: with no customer and a site default country of 5, the result is 5. If
                // neither source yields a value the result stays 0, and both lookups repeat on the
                // next read.
                if (this.mCountryID == 0)
                {
                     SiteInfo currentSite = SiteInfoProvider.GetSiteInfo(ShoppingCartSiteID);
                     if (currentSite != null)
                     {
                         this.mCountryID = currentSite.SiteDefaultCountryID;
                     }
                }

                return this.mCountryID;
            }
            set
            {
                // Taxes depend on the country, so both tables are cleared. Setting 0 makes the
                // getter derive the country again.
                this.mCountryID = value;
                this.ShoppingCartContentTable = null;
                this.ShoppingCartTaxTable = null;
            }
        }
        
        
       

        /// <summary>
        /// Gets CustomerInfo object associated with shopping cart.
        /// </summary>
        public CustomerInfo CustomerInfoObj
        {
            get
            {
                // For a signed-in (non-public) user, the customer is looked up by user ID first.
                // Its ID is written straight into the data class without going through the
                // ShoppingCartCustomerID setter, so the cached object is not cleared.
                if (this.mCustomerInfoObj == null && this.UserInfoObj != null && !this.UserInfoObj.IsPublic())
                {
                    this.mCustomerInfoObj = CustomerInfoProvider.GetCustomerInfoByUserId(this.UserInfoObj.UserID);
                    if (mCustomerInfoObj != null)
                    {
                        this.DataClass.SetValue("ShoppingCartCustomerID", this.mCustomerInfoObj.CustomerID);
                    }
                }
                // Fallback for anonymous carts or users without a customer record: load by the
                // stored customer ID. If nothing is found, the field stays null and both lookups
                // run again on the next read.
                if (this.mCustomerInfoObj == null)
                {
                    int customerid = ValidationHelper.GetInteger(this.DataClass.GetValue("ShoppingCartCustomerID"), 0);
                    if (customerid > 0)
                    {
                        this.mCustomerInfoObj = CustomerInfoProvider.GetCustomerInfo(customerid);
                    }
                }
                return mCustomerInfoObj;
            }
        }


        
        /// <summary>
        /// Gets UserInfo object associated with shopping cart.
        /// </summary>
        public UserInfo UserInfoObj
        {
            get
            {
                return this.mUserInfoObj;
            }
            set
            {
                // The customer depends on the user, so it is cleared before the user changes.
                this.mCustomerInfoObj = null;
                this.mUserInfoObj = value;
                // Public users are stored with a null ShoppingCartUserID, so only real accounts
                // are linked to the cart.
                if (value != null && !value.IsPublic())
                {
                    DataClass.SetValue("ShoppingCartUserID", value.UserID);
                }
                else
                {
                    DataClass.SetValue("ShoppingCartUserID", null);
                }
            }
        }
        
        /// <summary>
        /// Unique identificator.
        /// </summary>
        public virtual int ShoppingCartUserID
        {
            get
            {
                // Derived from the user object rather than the data class, so it is 0 for no user
                // or a public user even if the column holds a value.
                if (this.UserInfoObj == null || this.UserInfoObj.IsPublic())
                {
                    return 0;
                }
                else
                {
                    return this.UserInfoObj.UserID;
                }
            }
        }
        /// <summary>
        /// Gets CurrencyInfo object if ShoppingCartCurrencyID is set.
        /// </summary>
        public CurrencyInfo CurrencyInfoObj
        {
            get
            {
                // Lazy load. With currency ID 0 this returns null, and a lookup that finds nothing
                // is retried on each read.
                if ((this.mCurrencyInfoObj == null) && (this.ShoppingCartCurrencyID > 0))
                {
                    this.mCurrencyInfoObj = CurrencyInfoProvider.GetCurrencyInfo(this.ShoppingCartCurrencyID);
                }
                return this.mCurrencyInfoObj;
            }
        }
        
        
        /// <summary>
        /// Represents data table containing cart content (items).
        /// </summary>
        public DataTable ShoppingCartContentTable
        {
            get
            {
                // When the table is null, the provider evaluates this cart and whatever the field
                // then holds is returned. A null result makes the totals below sum to 0.
                if (this.mShoppingCartContentTable == null)
                {
                    ShoppingCartInfoProvider.EvaluateShoppingCartContent(this);
                }
                return this.mShoppingCartContentTable;
            }
            set
            {
                // Every total is derived from the content table, so any assignment marks all four
                // NOT_KNOWN. Shipping is reset too, because CalculateShipping receives the whole
                // cart.
                this.mShoppingCartContentTable = value;
                this.mTotalItemsPrice = NOT_KNOWN;
                this.mTotalItemsPriceDefaultCurrency = NOT_KNOWN;
                this.mTotalTax = NOT_KNOWN;
                this.mTotalShipping = NOT_KNOWN;
            }
        }


        /// <summary>
        /// Represents DataTable containing all applicable taxes.
        /// </summary>
        public DataTable ShoppingCartTaxTable
        {
            get
            {
                if (this.mShoppingCartTaxTable == null)
                {
                    // The same evaluation call as for the content table is made here.
                    ShoppingCartInfoProvider.EvaluateShoppingCartContent(this);
                }
                return this.mShoppingCartTaxTable;
            }
            set
            {
                // Unlike the content table setter, this one leaves the cached totals alone.
                this.mShoppingCartTaxTable = value;
            }
        }

        
        /// <summary>
        /// Gets total price of all items in shoppnng cart + total shipping price.
        /// </summary>
        public double TotalPrice
        {
            get
            {
                // Example: items 100.0 plus shipping 8.5 give 108.5. Tax is not added here;
                // TotalTax sums it separately from the rows' Tax column.
                return this.TotalItemsPrice + this.TotalShipping;
            }
        }


        /// <summary>
        /// Gets total price of all items in shoppnng cart.
        /// </summary>
        public double TotalItemsPrice
        {
            get
            {
                if (this.mTotalItemsPrice == NOT_KNOWN)
                {
                    // The table is fetched before the total is set to 0, so a reset caused by
                    // evaluating the content cannot overwrite the fresh sum.
                    DataTable dtShoppingCartContent = this.ShoppingCartContentTable;

                    // recalculate total price
                    this.mTotalItemsPrice = 0;
                    if (dtShoppingCartContent != null)
                    {
                        foreach (DataRow dr in dtShoppingCartContent.Rows)
                        {
                            // Each row's SubTotal is added, with a null or unparsable cell counted
                            // as 0. Example: rows of 20.0 and 35.5 give 55.5.
                            double subTotal = ValidationHelper.GetDouble(dr["SubTotal"], 0);
                            this.mTotalItemsPrice += subTotal;
                        }
                    }
                }

                return this.mTotalItemsPrice;
            }
            set
            {
                // An assigned value overrides the sum until the content table is next assigned.
                this.mTotalItemsPrice = value;
            }
        }


        /// <summary>
        /// Gets total price of all items in shoppnng cart in default (Site Main) currency.
        /// </summary>
        public double TotalItemsPriceDefaultCurrency
        {
            get
            {
                if (this.mTotalItemsPriceDefaultCurrency == NOT_KNOWN)
                {
                    // Same pattern as TotalItemsPrice, but it sums the SubTotalDefaultCurrency
                    // column, which holds each row's price in the site's main currency.
                    DataTable dtShoppingCartContent = this.ShoppingCartContentTable;

                    // recalculate total price
                    this.mTotalItemsPriceDefaultCurrency = 0;
                    if (dtShoppingCartContent != null)
                    {
                        foreach (DataRow dr in dtShoppingCartContent.Rows)
                        {
                            double subTotalDefaultCurrency = ValidationHelper.GetDouble(dr["SubTotalDefaultCurrency"], 0);
                            this.mTotalItemsPriceDefaultCurrency += subTotalDefaultCurrency;
                        }
                    }
                }
                return this.mTotalItemsPriceDefaultCurrency;
            }
            set
            {
                this.mTotalItemsPriceDefaultCurrency = value;
            }
        }


        /// <summary>
        /// Gets TotalPrice rounded to nearest valid value.
        /// </summary>
        public double RoundedTotalPrice
        {
            get
            {
                // Rounding uses the cart currency. When no currency is set, CurrencyInfoObj is
                // null and that null is passed to RoundTo.
                return CurrencyInfoProvider.RoundTo(this.TotalPrice, this.CurrencyInfoObj);
            }
        }


        /// <summary>
        /// Gets total shipping.
        /// </summary>
        public double TotalShipping
        {
            get
            {
                if (this.mTotalShipping == NOT_KNOWN)
                {
                    // An empty cart costs 0 shipping and skips the calculation.
                    this.mTotalShipping = 0;
                    if ((this.SiteName != null) && (this.CartItems.Count > 0))
                    {
                        this.mTotalShipping = ShippingOptionInfoProvider.CalculateShipping(this, this.SiteName);
                        // The calculated shipping is scaled by the cart's exchange rate; with the
                        // fallback rate of 1 the amount is unchanged.
                        this.mTotalShipping = ExchangeTableInfoProvider.ApplyExchangeRate(this.mTotalShipping, this.ExchangeRate);
                    }
                }
                return this.mTotalShipping;
            }
            set
            {
                this.mTotalShipping = value;
            }
        }

        /// <summary>
        /// Gets total tax.
        /// </summary>
        public double TotalTax
        {
            get
            {
                if (this.mTotalTax == NOT_KNOWN)
                {
                    // Evaluate the content first: assigning the tables resets the totals
                    DataTable dtShoppingCartContent = this.ShoppingCartContentTable;
                    this.mTotalTax = 0;

                    if (dtShoppingCartContent != null)
                    {
                        foreach(DataRow dr in dtShoppingCartContent.Rows)
                        {
                            // Each row's Tax cell is added, with a null or unparsable cell counted
                            // as 0.
                            double tax = ValidationHelper.GetDouble(dr["Tax"], 0);
                            this.mTotalTax += tax;
                        }
                    }
                }
                return this.mTotalTax;
            }
            set
            {
                this.mTotalTax = value;
            }
        }

        /// <summary>
        /// Indicates order id assoc. with shopping cart. It's used when shopping cart
        /// is serialized within OrderInfo object and deserialized.
        /// </summary>
        public int OrderId
        {
            set
            {
                // GetInvoice loads the order by this ID and throws if none is found.
                this.mOrderId = value;
            }
            get
            {
                return this.mOrderId;
            }
        }

        /// <summary>
        /// Gets or sets the exchange rate. If not explicitly set explicitly, uses rate from assoc. currency, or 1.
        /// </summary>
        public double ExchangeRate 
        {
            get
            {
                if (mExchangeRate == NOT_KNOWN)
                {
                    // Resolved from the cart currency on first read. A missing or non-positive
                    // rate falls back to 1, which leaves prices as they are; for example, a
                    // returned 0 becomes 1.
                    this.mExchangeRate = CurrencyInfoProvider.GetLastValidExchangeRate(this.ShoppingCartCurrencyID);
                    if (this.mExchangeRate <= 0)
                    {
                        this.mExchangeRate = 1;
                    }
                }
                return mExchangeRate;
            }
            set
            {
                // An explicit rate also clears both tables, and so all totals, because row prices
                // depend on it.
                this.mExchangeRate = value;
                this.ShoppingCartContentTable = null;
                this.ShoppingCartTaxTable = null;
            }
        }
        /// <summary>
        /// Gets or sets the site name.
        /// </summary>
        public string SiteName
        {
            get
            {
                // Null is turned into an empty string on read, so callers never see null.
                if (this.mSiteName == null)
                {
                    this.mSiteName = "";
                }
                return this.mSiteName;
            }
            set
            {
                this.mSiteName = value;
            }
        }
        #endregion

        #region "Serialization Methods"

        /// <summary>
        /// Constructor creates new shopping cart for the specified site.
        /// </summary>
        /// <param name="siteId">Current site id.</param>
        public ShoppingCartInfo(int siteId)
        {
            // Each new cart gets a fresh GUID, the current local time as its last update and the
            // given site ID. The site name is cached only if the site exists; otherwise it stays
            // empty.
            this.mDataClass = new DataClass("ecommerce.shoppingcart");
            this.mDataClass.SetValue("ShoppingCartGUID", Guid.NewGuid());
            this.mDataClass.SetValue("ShoppingCartLastUpdate", DateTime.Now);
            this.mDataClass.SetValue("ShoppingCartSiteID", siteId);
        	SiteInfo si = SiteInfoProvider.GetSiteInfo(siteId);
            if (si != null)
            {
                this.mSiteName = si.SiteName;
            }
        }

        /// <summary>
        /// Constructor creates shopping cart data container object from its DataRow representation.
        /// </summary>
        /// <param name="dr">Shopping cart poperties stored in DataRow.</param>
        public ShoppingCartInfo(DataRow dr)
        {
            // The row supplies every column. The site name is looked up from the row's
            // ShoppingCartSiteID, and Convert.ToInt32 turns a null value into 0.
            this.mDataClass = new DataClass("ecommerce.shoppingcart", dr);
            int siteID = Convert.ToInt32(this.mDataClass.GetValue("ShoppingCartSiteID"));
            SiteInfo si = SiteInfoProvider.GetSiteInfo(siteID);
            if (si != null)
            {
                this.mSiteName = si.SiteName;
            }
        }

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Stream context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Values are read through the property getters, so serializing may run the lazy
            // lookups and the content evaluation (country, currency, customer, exchange rate,
            // totals). The tax is taken from the field, so it may be stored as NOT_KNOWN.
            info.AddValue("CartItems", this.CartItems);
            info.AddValue("CountryID", this.CountryID);
            info.AddValue("CurrencyInfoObj", this.CurrencyInfoObj);
            info.AddValue("CustomerInfoObj", this.CustomerInfoObj);
            info.AddValue("ExchangeRate", this.ExchangeRate);
            info.AddValue("OrderId", this.OrderId);
            info.AddValue("ShoppingCartBillingAddressID", this.ShoppingCartBillingAddressID);
            info.AddValue("ShoppingCartCurrencyID", this.ShoppingCartCurrencyID);
            info.AddValue("ShoppingCartCustomerID", this.ShoppingCartCustomerID);
            info.AddValue("ShoppingCartDiscountCouponID", this.ShoppingCartDiscountCouponID);
            info.AddValue("ShoppingCartGUID", this.ShoppingCartGUID);
            info.AddValue("ShoppingCartID", this.ShoppingCartID);
            info.AddValue("ShoppingCartLastUpdate", this.ShoppingCartLastUpdate);
            info.AddValue("ShoppingCartNote", this.ShoppingCartNote);
            info.AddValue("ShoppingCartPaymentOptionID", this.ShoppingCartPaymentOptionID);
            info.AddValue("ShoppingCartShippingAddressID", this.ShoppingCartShippingAddressID);
            info.AddValue("ShoppingCartShippingOptionID", this.ShoppingCartShippingOptionID);
            info.AddValue("ShoppingCartSiteID", this.ShoppingCartSiteID);
            info.AddValue("SiteName", this.SiteName);
            info.AddValue("TotalItemsPrice", this.TotalItemsPrice);
            info.AddValue("TotalItemsPriceDefaultCurrency", this.TotalItemsPriceDefaultCurrency);
            info.AddValue("TotalShipping", this.TotalShipping);
            info.AddValue("TotalTax", this.mTotalTax);
            info.AddValue("UserInfoObj", this.UserInfoObj);
            // The data class is stored as well, and the deserialization constructor reads it first
            // because every column property works on it.
            info.AddValue("ShopCartDataClass", this.DataClass);
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Stream context.</param>
        public ShoppingCartInfo(SerializationInfo info, StreamingContext context)
        {
            // Order matters here. The data class must exist before any column setter runs, and the
            // setters for items, coupon, currency, country and exchange rate reset tables and
            // totals, so the cached objects and totals are restored only after them.
            this.mDataClass = (DataClass)info.GetValue("ShopCartDataClass", typeof(DataClass));
            // Setting the user clears the cached customer and writes ShoppingCartUserID; the saved
            // customer object is put back into its field further down.
            this.UserInfoObj = (UserInfo)info.GetValue("UserInfoObj", typeof(UserInfo));
            this.CartItems = (ArrayList)info.GetValue("CartItems", typeof(ArrayList));
            this.OrderId = (int)info.GetValue("OrderId", typeof(int));
            this.ShoppingCartBillingAddressID= (int)info.GetValue("ShoppingCartBillingAddressID", typeof(int));
            this.ShoppingCartCurrencyID = (int)info.GetValue("ShoppingCartCurrencyID", typeof(int));
            // This setter also clears the cached customer, which is another reason
            // mCustomerInfoObj is restored later.
            this.ShoppingCartCustomerID = (int)info.GetValue("ShoppingCartCustomerID", typeof(int));
            this.ShoppingCartDiscountCouponID = (int)info.GetValue("ShoppingCartDiscountCouponID", typeof(int));
            this.ShoppingCartGUID = (Guid)info.GetValue("ShoppingCartGUID", typeof(Guid));
            this.ShoppingCartID = (int)info.GetValue("ShoppingCartID", typeof(int));
            this.ShoppingCartLastUpdate = (DateTime)info.GetValue("ShoppingCartLastUpdate", typeof(DateTime));
            this.ShoppingCartNote = (String)info.GetValue("ShoppingCartNote", typeof(String));
            this.ShoppingCartPaymentOptionID = (int)info.GetValue("ShoppingCartPaymentOptionID", typeof(int));
            this.ShoppingCartShippingAddressID = (int)info.GetValue("ShoppingCartShippingAddressID", typeof(int));
            this.ShoppingCartShippingOptionID = (int)info.GetValue("ShoppingCartShippingOptionID", typeof(int));
            this.ShoppingCartSiteID = (int)info.GetValue("ShoppingCartSiteID", typeof(int));
            // These two properties have no setters, so their fields are restored directly, after
            // the setters above that clear them.
            this.mCurrencyInfoObj = (CurrencyInfo)info.GetValue("CurrencyInfoObj", typeof(CurrencyInfo));
            this.mCustomerInfoObj = (CustomerInfo)info.GetValue("CustomerInfoObj", typeof(CustomerInfo));
            // The CountryID and ExchangeRate setters clear both tables and all totals, so they
            // must run before the totals are restored.
            this.CountryID = (int)info.GetValue("CountryID", typeof(int));
            this.ExchangeRate = (double)info.GetValue("ExchangeRate", typeof(double));
            this.SiteName = (String)info.GetValue("SiteName", typeof(String));
            // The restored totals stay in effect until the content table is next assigned. Both
            // tables remain null and are evaluated lazily when first read.
            this.TotalItemsPrice = (double)info.GetValue("TotalItemsPrice", typeof(double));
            this.TotalItemsPriceDefaultCurrency = (double)info.GetValue("TotalItemsPriceDefaultCurrency", typeof(double));
            this.TotalShipping = (double)info.GetValue("TotalShipping", typeof(double));
            // Restored straight into the field, mirroring how it was written.
            this.mTotalTax = (double)info.GetValue("TotalTax", typeof(double));
        }
        #endregion

        /// <summary>
        /// Creates content data table row, assumes content table exists.
        /// </summary>
        public DataRow CreateShoppingCartContentRow(DataTable contentTable, SKUInfo si, double unitPrice, double unitDiscount, double taxSummary, double subTotal, 
            double subTotalDefaultCurrency)
        {
            DataRow res = null;
            // A null SKU yields null. The row is created from the given table but not added to it,
            // so the caller must add it. The column names match CreateContentTable and are the
            // ones the totals read.
            if (si != null)
            {
                res = contentTable.NewRow();
                // populate column list
                DataHelper.SetDataRowValue(res, "SKUID", si.SKUID);
                DataHelper.SetDataRowValue(res, "SKUName", si.SKUName);
                DataHelper.SetDataRowValue(res, "SKUUnits", si.SKUUnits);
                DataHelper.SetDataRowValue(res, "SKUPrice", unitPrice);
                DataHelper.SetDataRowValue(res, "UnitDiscount", unitDiscount);
                DataHelper.SetDataRowValue(res, "Tax", taxSummary);
                DataHelper.SetDataRowValue(res, "SubTotal", subTotal);
                DataHelper.SetDataRowValue(res, "SubTotalDefaultCurrency", subTotalDefaultCurrency);
            }
            return res;
        }


        /// <summary>
        /// Internal auxiliary function returns empty content table structure.
        /// </summary>
        public static DataTable CreateContentTable()
        {
            // Layout of the content table: one row per SKU with unit price, unit discount, tax and
            // subtotals in both the cart and the default currency. The Tax, SubTotal and
            // SubTotalDefaultCurrency columns feed TotalTax, TotalItemsPrice and
            // TotalItemsPriceDefaultCurrency.
            DataTable dtShoppingCartContent = new DataTable();
            dtShoppingCartContent.TableName = "CartContent";
            dtShoppingCartContent.Columns.Add(new DataColumn("SKUID", typeof(int)));
            dtShoppingCartContent.Columns.Add(new DataColumn("SKUName", typeof(string)));
            dtShoppingCartContent.Columns.Add(new DataColumn("SKUUnits", typeof(int)));
            dtShoppingCartContent.Columns.Add(new DataColumn("SKUPrice", typeof(double)));
            dtShoppingCartContent.Columns.Add(new DataColumn("UnitDiscount", typeof(double)));
            dtShoppingCartContent.Columns.Add(new DataColumn("Tax", typeof(double)));
            dtShoppingCartContent.Columns.Add(new DataColumn("SubTotal", typeof(double)));
            dtShoppingCartContent.Columns.Add(new DataColumn("SubTotalDefaultCurrency", typeof(double)));

            return dtShoppingCartContent;
        }


        /// <summary>
        /// Internal auxiliary function returns empty tax summary table structure.
        /// </summary>
        public static DataTable CreateTaxTable()
        {
            // One row per tax class, holding the accumulated amount that AddTaxSummary fills in.
            DataTable dtTax = new DataTable();
            dtTax.TableName = "TaxSummary";
            dtTax.Columns.Add(new DataColumn("TaxClassID", typeof(int)));
            dtTax.Columns.Add(new DataColumn("TaxClassDisplayName", typeof(string)));
            dtTax.Columns.Add(new DataColumn("TaxClassSummary", typeof(double)));

            return dtTax;
        }


        /// <summary>
        /// Adds tax summary value to appropriate row in tax summary table. If row for such id
        /// is not in table, adds the row to table.
        /// </summary>
        /// <param name="taxTable">Tax summary table to add tax summary to.</param>
        /// <param name="taxRow">Tax class info row containing info about tax class.</param>
        /// <param name="taxValue">Value to add.</param>
        public static void AddTaxSummary(DataTable taxTable, DataRow taxRow, double taxValue)
        {
            // A missing or invalid TaxClassID becomes 0, and rows are grouped by that value.
            int taxId = ValidationHelper.GetInteger(taxRow["TaxClassID"],0);
            // The filter is built from an integer, so it is always a plain numeric comparison.
            DataRow[] rows = taxTable.Select("TaxClassID = " + taxId);
            double sum;
            // For an existing class the value is added to its summary; for example, 5.0 plus a
            // taxValue of 2.5 becomes 7.5. Only the first matching row is updated.
            if (rows != null && rows.Length > 0)
            {
                sum = ValidationHelper.GetDouble(rows[0]["TaxClassSummary"], 0);
                rows[0]["TaxClassSummary"] = sum + taxValue;
            }
            else
            {
                // First tax of this class: a new row starts with taxValue and takes its display
                // name from the tax class row.
                DataRow newRow = taxTable.NewRow();
                newRow["TaxClassID"] = taxId;
                newRow["TaxClassDisplayName"] = taxRow["TaxClassDisplayName"];
                newRow["TaxClassSummary"] = taxValue;
                taxTable.Rows.Add(newRow);
            }
        }


        /// <summary>
        /// Adds speciefied number of specified SKU to shopping cart.
        /// </summary>
        /// <param name="productId">SKU id.</param>
        /// <param name="quantity">Number of units.</param>
        public void AddSKUUnitsToShoppingCart(int productId, int quantity)
        {
            // get specified product
            SKUInfo si = null;
            // Non-positive product IDs or quantities are ignored, and the cart is left unchanged.
            if (productId > 0 && quantity > 0)
            {
                // first try to find in cart items
                bool foundSku = false;
                // Only SKUInfo entries are matched, and the first one with the same SKUID is used.
                foreach (object cartItem in this.CartItems)
                {
                    if (cartItem is SKUInfo)
                    {
                        si = (SKUInfo)cartItem;
                        if (si.SKUID == productId)
                        {
                            foundSku = true;
                            break;
                        }
                    }
                }
                if (foundSku)
                {
                    // check if we dont have 999999999 maximum limit
                    if ((999999999 - si.SKUUnits) >= quantity)
                    {
                        // The found item is changed in place. If adding would exceed 999999999
                        // units, the count is left unchanged and no error is raised. Example:
                        // 999999990 units plus 20 is refused because only 9 fit, while plus 9
                        // gives exactly 999999999.
                        si.SKUUnits += quantity;
                    }
                    // The tables are cleared even when the count was not raised.
                    this.ShoppingCartContentTable = null;
                    this.ShoppingCartTaxTable = null;
                }
                else
                {
                    // if not found yet, get from database
                    si = SKUInfoProvider.GetSKUInfo(productId);

                    // An unknown product ID leaves the cart unchanged. Otherwise, the loaded SKU
                    // object carries the cart quantity in its SKUUnits.
                    if (si != null)
                    {
                        si.SKUUnits = quantity;
                        this.CartItems.Add(si);
                        this.ShoppingCartContentTable = null;
                        this.ShoppingCartTaxTable = null;
                    }
                 }
            }
        }


        /// <summary>
        /// Gets shopping cart item object.
        /// </summary>
        /// <param name="SKUId">SKU Id of shopping cart item.</param>
        /// <returns>ShoppingCartItem object.</returns>
        public SKUInfo GetSKUInfoFromCartItems(int SKUId)
        {
            // Linear search over the items. Entries that are not SKUInfo are skipped, and null is
            // returned when nothing matches.
            foreach (object cartItem in this.CartItems)
            {
                if (cartItem is SKUInfo)
                {
                    SKUInfo si = (SKUInfo)cartItem;
                    if (si.SKUID == SKUId)
                    {
                        return si;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Deletes SKU from shopping cart.
        /// </summary>
        /// <param name="sku">SKU to be deleted.</param>
        public void DeleteShoppingCartSKU(SKUInfo sku)
        {
            // ArrayList.Remove takes out the first element that Equals the argument and does
            // nothing if none does. The tables are cleared either way.
            this.CartItems.Remove(sku);
            this.ShoppingCartContentTable = null;
            this.ShoppingCartTaxTable = null;
        }


        /// <summary>
        /// Gets the invoice by using the template, to allow managing string replacements
        /// manually.
        /// </summary>
        public string GetInvoice()
        {
            // get the informations needed
            SiteInfo si = SiteInfoProvider.GetSiteInfo(this.SiteName);
            // The site (for the template and display flags) and the order (for invoice number and
            // date) must both exist. Otherwise an exception is thrown before any replacement.
            if (si == null)
            {
                throw new Exception("[ShoppingCartInfo.GetInvoice]: Site name '" + this.SiteName + "' not found.");
            }

            OrderInfo oi = OrderInfoProvider.GetOrderInfo(this.OrderId);
            if (oi == null)
            {
                throw new Exception("[ShoppingCartInfo.GetInvoice]: Order ID " + this.OrderId + " not found.");
            }

            // Template placeholders are replaced one after another. Each Replace returns a new
            // string, so the result is reassigned every time.
            string mailMerge = si.SiteInvoiceTemplate;

            // replaces the addresses
            mailMerge = mailMerge.Replace("##BILLINGADDRESS##", OrderInfoProvider.GetAddress(this.ShoppingCartBillingAddressID));
            mailMerge = mailMerge.Replace("##SHIPPINGADDRESS##", OrderInfoProvider.GetAddress(this.ShoppingCartShippingAddressID));
            mailMerge = mailMerge.Replace("##PAYMENTOPTION##", OrderInfoProvider.GetPaymentOption(this.ShoppingCartPaymentOptionID));

            // replaces the general informations
            mailMerge = mailMerge.Replace("##INVOICENUMBER##", OrderInfoProvider.GetInvoiceNumber(oi));
            mailMerge = mailMerge.Replace("##ORDERDATE##", OrderInfoProvider.GetOrderDate(oi));

            // creates the product list
            mailMerge = mailMerge.Replace("##PRODUCTLIST##", OrderInfoProvider.GetProductList(this.ShoppingCartContentTable, CurrencyInfoObj, (ShoppingCartDiscountCouponID > 0)));

            // displays the global recaps
            mailMerge = mailMerge.Replace("##TOTALPRICE##", OrderInfoProvider.GetTotalPrice(this.RoundedTotalPrice, this.CurrencyInfoObj));
            // Reading ShoppingCartTaxTable may trigger content evaluation if it is null. The total
            // above uses the rounded price, while shipping below is passed unrounded.
            mailMerge = mailMerge.Replace("##TAXRECAPITULATION##", OrderInfoProvider.GetTaxRecapitulation(this.ShoppingCartTaxTable, this.CurrencyInfoObj));
            mailMerge = mailMerge.Replace("##TOTALSHIPPING##", OrderInfoProvider.GetTotalShipping(this.TotalShipping, this.CurrencyInfoObj));

            // When the site hides these IDs the placeholders are still replaced, with empty
            // strings, so no raw token is left in the output.
            string organizationId = "";
            if (si.SiteShowOrganizationID)
            {
                organizationId = OrderInfoProvider.GetOrganizationID(this.CustomerInfoObj);
            }
            mailMerge = mailMerge.Replace("##ORGANIZATIONID##", organizationId);
           
            string taxRegistrationId = "";
            if (si.SiteShowTaxRegistrationID)
            {
                taxRegistrationId = OrderInfoProvider.GetTaxRegistrationID(this.CustomerInfoObj);
            }
            mailMerge = mailMerge.Replace("##TAXREGISTRATIONID##", taxRegistrationId);

            return mailMerge;
        }
    }
}
