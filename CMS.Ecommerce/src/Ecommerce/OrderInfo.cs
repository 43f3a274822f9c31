/*
 * Holds one order's values in a DataClass created for the "ecommerce.order" class and exposes them
 * as typed properties. Each property reads through ValidationHelper with a fallback and writes
 * back with SetValue. The object is built either empty, for a new order, or from a DataRow
 * returned by a query, and every property depends on the DataClass set up by one of the two
 * constructors. The payment option, currency and discount coupon setters store null in place of 0,
 * and their getters read null back as 0. OrderCountryID has no column of its own and is looked up
 * from the billing address on each read.
 */
using System;

using CMS.CMSEcommerce;
using CMS.DataEngine;
using CMS.ExtendedControls;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// OrderInfo data container class.
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// This field is set once by a constructor and never replaced. Every property reads and
        /// writes through it, so the object holds no values outside this DataClass.
        /// </summary>
        private DataClass mDataClass;


        #region "Public properties"
        
        /// <summary>
        /// Data class object.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }


        /// <summary>
        /// Order ID.
        /// </summary>
        public virtual int OrderID
        {
            get
            {
                // The fallback of 0 means a new order, or a row without this value, reports ID 0.
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderID", value);
            }
        }


        /// <summary>
        /// Order payment option ID.
        /// </summary>
        public virtual int OrderPaymentOptionID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderPaymentOptionID"), 0);
            }
            set
            {
                // A value that ValidationHelper turns into 0 is stored as null, not as 0. For
                // example, 0 stores null and 5 stores 5, and a stored null reads back as 0 through
                // the getter's fallback.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("OrderPaymentOptionID", null);
                }
                else
                {
                    DataClass.SetValue("OrderPaymentOptionID", value);
                }
            }
        }


        /// <summary>
        /// Order site ID.
        /// </summary>
        public virtual int OrderSiteID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderSiteID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderSiteID", value);
            }
        }


        /// <summary>
        /// Total amount of tax for order.
        /// </summary>
        public virtual double OrderTotalTax
        {
            get
            {
                // A missing value reads as 0, so an unset tax cannot be told apart from a tax of
                // 0.
                return ValidationHelper.GetDouble(DataClass.GetValue("OrderTotalTax"), 0);
            }
            set
            {
                DataClass.SetValue("OrderTotalTax", value);
            }
        }


        /// <summary>
        /// Order shipping address ID.
        /// </summary>
        public virtual int OrderShippingAddressID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderShippingAddressID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderShippingAddressID", value);
            }
        }


        /// <summary>
        /// Invoice number of the order.
        /// </summary>
        public virtual string OrderInvoiceNumber
        {
            get
            {
                // A missing invoice number reads as an empty string, never null.
                return ValidationHelper.GetString(DataClass.GetValue("OrderInvoiceNumber"), "");
            }
            set
            {
                DataClass.SetValue("OrderInvoiceNumber", value);
            }
        }


        /// <summary>
        /// Currency ID of currency in which the order was made.
        /// </summary>
        public virtual int OrderCurrencyID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderCurrencyID"), 0);
            }
            set
            {
                // This follows the same rule as the payment option: 0 clears the currency to null
                // instead of storing a zero ID.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("OrderCurrencyID", null);
                }
                else
                {
                    DataClass.SetValue("OrderCurrencyID", value);
                }
            }
        }


        /// <summary>
        /// Order shipping option ID.
        /// </summary>
        public virtual int OrderShippingOptionID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderShippingOptionID"), 0);
            }
            set
            {
                // Unlike the payment option, currency and coupon setters, this setter stores 0 as
                // given and not as null.
                DataClass.SetValue("OrderShippingOptionID", value);
            }
        }


        /// <summary>
        /// Order invoice.
        /// </summary>
        public virtual string OrderInvoice
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("OrderInvoice"), "");
            }
            set
            {
                DataClass.SetValue("OrderInvoice", value);
            }
        }


        /// <summary>
        /// Note added by customer.
        /// </summary>
        public virtual string OrderNote
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("OrderNote"), "");
            }
            set
            {
                DataClass.SetValue("OrderNote", value);
            }
        }


        /// <summary>
        /// User ID of the user who finished shopping process and created an order through Pay action.
        /// </summary>
        public virtual int OrderCompletedByUserID
        {
            get
            {
                // This property reads and writes the column OrderCreatedByUserID, not a column
                // matching its own name. Where conditions or queries on this value must use that
                // column name.
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderCreatedByUserID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderCreatedByUserID", value);
            }
        }


        /// <summary>
        /// Order billing address ID.
        /// </summary>
        public virtual int OrderBillingAddressID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderBillingAddressID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderBillingAddressID", value);
            }
        }


        /// <summary>
        /// Order country ID. Country of the billing address.
        /// </summary>
        public virtual int OrderCountryID
        {
            get
            {
                // No stored column backs this value. Each read loads the billing address through
                // AddressInfoProvider, which costs a lookup per access and reflects the address's
                // current country.
                AddressInfo address = AddressInfoProvider.GetAddressInfo(OrderBillingAddressID);
                if (address != null)
                {
                    return ValidationHelper.GetInteger(address.AddressCountryID, 0);
                }
                else
                {
                    // An unset or unknown billing address ID gives 0, the same value an address
                    // without a country would give.
                    return 0;
                }
            }
        }


        /// <summary>
        /// Customer ID.
        /// </summary>
        public virtual int OrderCustomerID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderCustomerID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderCustomerID", value);
            }
        }


        /// <summary>
        /// Order status ID.
        /// </summary>
        public virtual int OrderStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderStatusID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderStatusID", value);
            }
        }


        /// <summary>
        /// Total price of the order (without tax).
        /// </summary>
        public virtual double OrderTotalPrice
        {
            get
            {
                return ValidationHelper.GetDouble(DataClass.GetValue("OrderTotalPrice"), 0);
            }
            set
            {
                DataClass.SetValue("OrderTotalPrice", value);
            }
        }


        /// <summary>
        /// Total shipping cost of the order.
        /// </summary>
        public virtual double OrderTotalShipping
        {
            get
            {
                // A missing shipping total reads as 0, the same as free shipping.
                return ValidationHelper.GetDouble(DataClass.GetValue("OrderTotalShipping"), 0);
            }
            set
            {
                DataClass.SetValue("OrderTotalShipping", value);
            }
        }


        /// <summary>
        /// Date and time of the order.
        /// </summary>
        public virtual DateTime OrderDate
        {
            get
            {
                // When no date is stored, the getter returns DateTimePicker.NOT_SELECTED and does
                // not throw. Callers detect an unset date by comparing with that value.
                return ValidationHelper.GetDateTime(DataClass.GetValue("OrderDate"), DateTimePicker.NOT_SELECTED);
            }
            set
            {
                DataClass.SetValue("OrderDate", value);
            }
        }


        /// <summary>
        /// Coupon code ID.
        /// </summary>
        public virtual int OrderDiscountCouponID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderDiscountCouponID"), 0);
            }
            set
            {
                // As with payment option and currency, 0 is stored as null, so an order without a
                // coupon has no coupon ID at all.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("OrderDiscountCouponID", null);
                }
                else
                {
                    DataClass.SetValue("OrderDiscountCouponID", value);
                }
            }
        }
        #endregion
		
		
		#region "Public constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public OrderInfo()
        {
            // This creates a new, empty order whose properties return their fallback values until
            // set.
            mDataClass = new DataClass("ecommerce.order");
        }


        /// <summary>
        /// Constructor. Create object from given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with object properties</param>
        public OrderInfo(System.Data.DataRow dr)
        {
            // This wraps a row returned by a query, so the properties read that row's existing
            // values.
            mDataClass = new DataClass("ecommerce.order", dr);
        }
        
        #endregion
    }
}
