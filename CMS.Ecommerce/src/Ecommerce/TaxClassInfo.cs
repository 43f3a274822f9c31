using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// TaxClassInfo data container class.
    /// </summary>
    public class TaxClassInfo
    {
        #region "Variables"

        /// <summary>
        /// DataClass instance.
        /// </summary>
        private DataClass mDataClass;

        #endregion

        
        #region "Properties"

        /// <summary>
        /// Returns the DataClass of the TaxClassInfo.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }

        #endregion


        #region "Public properties"

        /// <summary>
        /// Tax class display name
        /// </summary>
        public virtual string TaxClassDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("TaxClassDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("TaxClassDisplayName", value);
            }
        }

        /// <summary>
        /// Tax class Id
        /// </summary>
        public virtual int TaxClassID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("TaxClassID"), 0);
            }
            set
            {
                DataClass.SetValue("TaxClassID", value);
            }
        }

        /// <summary>
        /// Tax class name
        /// </summary>
        public virtual string TaxClassName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("TaxClassName"), "");
            }
            set
            {
                DataClass.SetValue("TaxClassName", value);
            }
        }

        #endregion

        
        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty TaxClass instance.
        /// </summary>
        public TaxClassInfo()
        {
            mDataClass = new DataClass("ecommerce.taxclass");
        }


        /// <summary>
        /// Constructor - Creates a new TaxClass instance from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public TaxClassInfo(DataRow dr)
        {
            mDataClass = new DataClass("ecommerce.taxclass", dr);
        }

        #endregion
    }
}
