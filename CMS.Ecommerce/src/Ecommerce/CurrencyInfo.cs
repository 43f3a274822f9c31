using System;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// CurrencyInfo data container class.
    /// </summary>
    [Serializable]
    public class CurrencyInfo
    {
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
        /// Currency ID.
        /// </summary>
        public virtual int CurrencyID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("CurrencyID"), 0);
            }
            set
            {
                DataClass.SetValue("CurrencyID", value);
            }
        }


        /// <summary>
        /// Currency code name.
        /// </summary>
        public virtual string CurrencyName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("CurrencyName"), "");
            }
            set
            {
                DataClass.SetValue("CurrencyName", value);
            }
        }


        /// <summary>
        /// Currency code (e.g. USD).
        /// </summary>
        public virtual string CurrencyCode
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("CurrencyCode"), "");
            }
            set
            {
                DataClass.SetValue("CurrencyCode", value);
            }
        }


        /// <summary>
        /// Format string of the prices (e.g. {0:0.00} USD).
        /// </summary>
        public virtual string CurrencyFormatString
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("CurrencyFormatString"), "");
            }
            set
            {
                DataClass.SetValue("CurrencyFormatString", value);
            }
        }


        /// <summary>
        /// Number of decimal places the prices are rounded to.
        /// </summary>
        public virtual int CurrencyRoundTo
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("CurrencyRoundTo"), 0);
            }
            set
            {
                DataClass.SetValue("CurrencyRoundTo", value);
            }
        }


        /// <summary>
        /// True if this is the main currency.
        /// </summary>
        public virtual bool CurrencyIsMain
        {
            get
            {
                return ValidationHelper.GetBoolean(DataClass.GetValue("CurrencyIsMain"), false);
            }
            set
            {
                DataClass.SetValue("CurrencyIsMain", value);
            }
        }

        #endregion


        #region "Public constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public CurrencyInfo()
        {
            mDataClass = new DataClass("ecommerce.currency");
        }


        /// <summary>
        /// Constructor. Create object from given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with object properties</param>
        public CurrencyInfo(System.Data.DataRow dr)
        {
            mDataClass = new DataClass("ecommerce.currency", dr);
        }

        #endregion
    }
}
