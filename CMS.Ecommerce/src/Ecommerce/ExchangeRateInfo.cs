using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// ExchangeRateInfo data container class.
    /// </summary>
    public class ExchangeRateInfo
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
        /// Exchange table ID.
        /// </summary>
        public virtual int ExchangeTableID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("ExchangeTableID"), 0);
            }
            set
            {
                DataClass.SetValue("ExchangeTableID", value);
            }
        }


        /// <summary>
        /// Exchange rate ID.
        /// </summary>
        public virtual int ExchagneRateID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("ExchagneRateID"), 0);
            }
            set
            {
                DataClass.SetValue("ExchagneRateID", value);
            }
        }


        /// <summary>
        /// Exchange rate to currency ID.
        /// </summary>
        public virtual int ExchangeRateToCurrencyID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("ExchangeRateToCurrencyID"), 0);
            }
            set
            {
                DataClass.SetValue("ExchangeRateToCurrencyID", value);
            }
        }


        /// <summary>
        /// Exchange rate value.
        /// </summary>
        public virtual double ExchangeRateValue
        {
            get
            {
                return ValidationHelper.GetDouble(DataClass.GetValue("ExchangeRateValue"), 0);
            }
            set
            {
                DataClass.SetValue("ExchangeRateValue", value);
            }
        }


        #endregion


        #region "Public constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExchangeRateInfo()
        {
            mDataClass = new DataClass("ecommerce.exchangerate");
        }


        /// <summary>
        /// Constructor. Create object from given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with object properties</param>
        public ExchangeRateInfo(System.Data.DataRow dr)
        {
            mDataClass = new DataClass("ecommerce.exchangerate", dr);
        }


        #endregion
    }
}
