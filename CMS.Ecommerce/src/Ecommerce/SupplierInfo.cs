/*
 * Holds one supplier's contact details, display name, ID and enabled flag in a DataClass created
 * for the "ecommerce.supplier" class. The object is built either empty or from a query's DataRow.
 * Each property reads its column through ValidationHelper with a fallback and writes the value
 * back with SetValue.
 */
using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// SupplierInfo data container class.
    /// </summary>
    public class SupplierInfo
    {
        /// <summary>
        /// This field is set only by the constructors. Every property reads and writes this one
        /// DataClass.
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
        /// Supplier fax.
        /// </summary>
        public virtual string SupplierFax
        {
            get
            {
                // Missing text reads as an empty string rather than null, and the email, phone and
                // display name behave the same way.
                return ValidationHelper.GetString(DataClass.GetValue("SupplierFax"), "");
            }
            set
            {
                DataClass.SetValue("SupplierFax", value);
            }
        }


        /// <summary>
        /// Supplier email.
        /// </summary>
        public virtual string SupplierEmail
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("SupplierEmail"), "");
            }
            set
            {
                DataClass.SetValue("SupplierEmail", value);
            }
        }


        /// <summary>
        /// Supplier ID.
        /// </summary>
        public virtual int SupplierID
        {
            get
            {
                // A missing ID reads as 0, which is also what a new, unsaved supplier reports.
                return ValidationHelper.GetInteger(DataClass.GetValue("SupplierID"), 0);
            }
            set
            {
                DataClass.SetValue("SupplierID", value);
            }
        }


        /// <summary>
        /// Supplier phone.
        /// </summary>
        public virtual string SupplierPhone
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("SupplierPhone"), "");
            }
            set
            {
                DataClass.SetValue("SupplierPhone", value);
            }
        }


        /// <summary>
        /// Supplier display name.
        /// </summary>
        public virtual string SupplierDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("SupplierDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("SupplierDisplayName", value);
            }
        }


        /// <summary>
        /// If true, supplier is enabled.
        /// </summary>
        public virtual bool SupplierEnabled
        {
            get
            {
                // A missing flag reads as false, so a supplier with no stored value counts as
                // disabled.
                return ValidationHelper.GetBoolean(DataClass.GetValue("SupplierEnabled"), false);
            }
            set
            {
                DataClass.SetValue("SupplierEnabled", value);
            }
        }


        #endregion


        #region "Public constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public SupplierInfo()
        {
            // This creates an empty supplier whose properties return their fallbacks until set.
            mDataClass = new DataClass("ecommerce.supplier");
        }


        /// <summary>
        /// Constructor. Create object from given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with object properties</param>
        public SupplierInfo(System.Data.DataRow dr)
        {
            // This starts from the values of an existing row, as returned by a query.
            mDataClass = new DataClass("ecommerce.supplier", dr);
        }


        #endregion
    }
}
