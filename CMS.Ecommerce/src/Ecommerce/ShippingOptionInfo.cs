/*
 * Holds one shipping option for a site: its name, display name, delivery charge and enabled flag.
 * Values are kept in a DataClass bound to "Ecommerce.ShippingOption". Getters read a column by
 * name and convert it with a fallback, and setters write the raw value back. Because every
 * property goes through the same container, an object built with the parameterless constructor
 * reads as ID 0, site 0, charge 0, empty names and disabled until values are set.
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
    /// Shipping option data container class.
    /// </summary>
    public class ShippingOptionInfo
    {
        #region "Private variables"

        /// <summary>
        /// This is assigned only in the constructors; the public property gives read access but no
        /// way to replace it.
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
        /// The ID of site, where shipping option is available
        /// </summary>
        public virtual int ShippingOptionSiteID
        {
            get
            {
                // Zero is the fallback when no site is stored; nothing in this class checks that
                // the site exists.
                return ValidationHelper.GetInteger(DataClass.GetValue("ShippingOptionSiteID"), 0);
            }
            set
            {
                DataClass.SetValue("ShippingOptionSiteID", value);
            }
        }


        /// <summary>
        /// Display name of shipping option (for administration purpouse only)
        /// </summary>
        public virtual string ShippingOptionDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("ShippingOptionDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("ShippingOptionDisplayName", value);
            }
        }


        /// <summary>
        /// Amount (in base currency)) that customer must pay for delivery
        /// </summary>
        public virtual double ShippingOptionCharge
        {
            get
            {
                // Read as a double, with 0 when missing; no currency conversion or rounding
                // happens here.
                return ValidationHelper.GetDouble(DataClass.GetValue("ShippingOptionCharge"), 0);
            }
            set
            {
                DataClass.SetValue("ShippingOptionCharge", value);
            }
        }


        /// <summary>
        /// ID of the shipping option
        /// </summary>
        public virtual int ShippingOptionID
        {
            get
            {
                // Zero is also what a newly constructed object reads.
                return ValidationHelper.GetInteger(DataClass.GetValue("ShippingOptionID"), 0);
            }
            set
            {
                DataClass.SetValue("ShippingOptionID", value);
            }
        }


        /// <summary>
        /// Name of shipping option
        /// </summary>
        public virtual string ShippingOptionName
        {
            get
            {
                // Kept in its own column, independent of ShippingOptionDisplayName; nothing here
                // keeps the two in step.
                return ValidationHelper.GetString(DataClass.GetValue("ShippingOptionName"), "");
            }
            set
            {
                DataClass.SetValue("ShippingOptionName", value);
            }
        }


        /// <summary>
        /// Indicates if the shipping option is enabled
        /// </summary>
        public virtual bool ShippingOptionEnabled
        {
            get
            {
                // A missing value reads as false, so an option with no stored flag counts as
                // disabled.
                return ValidationHelper.GetBoolean(DataClass.GetValue("ShippingOptionEnabled"), false);
            }
            set
            {
                DataClass.SetValue("ShippingOptionEnabled", value);
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor, creates empty object with all fields initialized to default values.
        /// </summary>
        public ShippingOptionInfo()
        {
            // Creates the container with no values, which is why every getter falls back to its
            // default.
            mDataClass = new DataClass("Ecommerce.ShippingOption");           
        }


        /// <summary>
        /// Constructor, creates object and fills it with data from given dataRow.
        /// </summary>        
        /// <param name="dr">Db row (DataSet.Row) with data</param>        
        public ShippingOptionInfo(DataRow dr)
        {
            // Wraps an existing row whose columns must carry the names the properties read.
            mDataClass = new DataClass("Ecommerce.ShippingOption", dr);
        }
        #endregion
    }
}
