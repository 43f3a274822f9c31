/*
 * Holds one payment option for a site: its name, display name, enabled flag, site ID and the URL
 * of a payment gate. Values sit in a DataClass bound to "ecommerce.paymentoption". Each getter
 * reads a column by name and converts it with a fallback, and each setter writes the raw value
 * back. All properties except the gate URL are virtual, so a subclass can override how they are
 * read or stored.
 */
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Payment option data container class.
    /// </summary>
    public class PaymentOptionInfo
    {
        #region "Private variables"

        /// <summary>
        /// This is set only by the constructors; the DataClass property exposes it without a
        /// setter.
        /// </summary>
        private DataClass mDataClass = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Data container for this object.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }


        /// <summary>
        /// ID of payment option
        /// </summary>
        public virtual int PaymentOptionID
        {
            get
            {
                // Reads zero when nothing is stored, as on a newly constructed object.
                return ValidationHelper.GetInteger(DataClass.GetValue("PaymentOptionID"), 0);
            }
            set
            {
                DataClass.SetValue("PaymentOptionID", value);
            }
        }


        /// <summary>
        /// Name of payment option
        /// </summary>
        public virtual string PaymentOptionName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("PaymentOptionName"), "");
            }
            set
            {
                DataClass.SetValue("PaymentOptionName", value);
            }
        }


        /// <summary>
        /// ID of site where payment option is available.
        /// </summary>
        public virtual int PaymentOptionSiteID
        {
            get
            {
                // The fallback is 0 when no site is stored; this class does not check that the
                // site exists.
                return ValidationHelper.GetInteger(DataClass.GetValue("PaymentOptionSiteID"), 0);
            }
            set
            {
                DataClass.SetValue("PaymentOptionSiteID", value);
            }
        }


        /// <summary>
        /// Indicates if the payment option is enabled
        /// </summary>
        public virtual bool PaymentOptionEnabled
        {
            get
            {
                // A missing flag reads as false, so the option counts as disabled.
                return ValidationHelper.GetBoolean(DataClass.GetValue("PaymentOptionEnabled"), false);
            }
            set
            {
                DataClass.SetValue("PaymentOptionEnabled", value);
            }
        }


        /// <summary>
        /// URL of payment gate for checkout. Backlink with parameters (amount, currency, order ID and etc.) will be appended to URL which is returned to customer
        /// </summary>
        public string PaymentOptionPaymentGateUrl
        {
            // Unlike the other properties this one is not virtual, so a subclass cannot change how
            // this value is read or written.
            get
            {
                // Only the base URL is stored; no backlink or query parameters are added in this
                // class, and a missing value reads as an empty string.
                return ValidationHelper.GetString(DataClass.GetValue("PaymentOptionPaymentGateUrl"), "");
            }
            set
            {
                DataClass.SetValue("PaymentOptionPaymentGateUrl", value);
            }
        }


        /// <summary>
        /// Display name of payment option (for administration purpouse only)
        /// </summary>
        public virtual string PaymentOptionDisplayName
        {
            get
            {
                // Kept in its own column; nothing here derives it from PaymentOptionName or keeps
                // the two alike.
                return ValidationHelper.GetString(DataClass.GetValue("PaymentOptionDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("PaymentOptionDisplayName", value);
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor, creates empty object with all fields initialized to default values.
        /// </summary>
        public PaymentOptionInfo()
        {
            // Creates an empty container, so every property reads its fallback until set.
            mDataClass = new DataClass("ecommerce.paymentoption");          
        }


        /// <summary>
        /// Constructor, creates object and fills it with data from given dataRow.
        /// </summary>        
        /// <param name="dr">Db row (DataSet.Row) with data</param>        
        public PaymentOptionInfo(DataRow dr)
        {
            // Wraps a given row; its column names must match those the properties read.
            mDataClass = new DataClass("ecommerce.paymentoption", dr);
        }
        #endregion
    }
}
