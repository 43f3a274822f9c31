/*
 * Holds one exchange table record as a DataClass of class "ecommerce.exchangetable" and exposes
 * its columns as typed properties. Getters read each column through ValidationHelper with a
 * fallback, so missing values come back as 0, String.Empty or DateTimePicker.NOT_SELECTED rather
 * than null. Setters write into the same DataClass. The two validity dates turn
 * DateTimePicker.NOT_SELECTED into a null column on write, so an unset date is kept as an empty
 * column instead of a stored sentinel date.
 */
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.ExtendedControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// ExchangeTableInfo.
    /// </summary>
    public class ExchangeTableInfo
    {
        #region "Variables"

        /// <summary>
        /// Backing record for every property. Only the constructors assign it, so all reads and
        /// writes on one instance go to the same record.
        /// </summary>
        private DataClass mDataClass;        

        #endregion

        #region "Properties"

        /// <summary>
        /// DataClass.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return this.mDataClass;
            }
        }


        /// <summary>
        /// Valid from.
        /// </summary>
        public virtual DateTime ExchangeTableValidFrom
        {
            get
            {
                // Passing DateTimePicker.NOT_SELECTED as the fallback lets callers test for an
                // absent start date by comparing against that value.
                return ValidationHelper.GetDateTime(this.DataClass.GetValue("ExchangeTableValidFrom"), DateTimePicker.NOT_SELECTED);
            }
            set
            {
                // The incoming date is compared with the sentinel. A match clears the column to
                // null instead of saving the sentinel as a real date.
                if (ValidationHelper.GetDateTime(value, DateTimePicker.NOT_SELECTED) == DateTimePicker.NOT_SELECTED)
                {
                    this.DataClass.SetValue("ExchangeTableValidFrom", null);
                }
                else
                {
                    this.DataClass.SetValue("ExchangeTableValidFrom", value);
                }
            }
        }


        /// <summary>
        /// Exchange table ID (key).
        /// </summary>
        public virtual int ExchangeTableID
        {
            get
            {
                // Falls back to 0 when the column holds no convertible value.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("ExchangeTableID"), 0);
            }
            set
            {
                this.DataClass.SetValue("ExchangeTableID", value);
            }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string ExchangeTableDisplayName
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("ExchangeTableDisplayName"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("ExchangeTableDisplayName", value);
            }
        }


        /// <summary>
        /// Valid to.
        /// </summary>
        public virtual DateTime ExchangeTableValidTo
        {
            get
            {
                // Same fallback as the start date, so an open-ended table reads as
                // DateTimePicker.NOT_SELECTED here.
                return ValidationHelper.GetDateTime(this.DataClass.GetValue("ExchangeTableValidTo"), DateTimePicker.NOT_SELECTED);
            }
            set
            {
                if (ValidationHelper.GetDateTime(value, DateTimePicker.NOT_SELECTED) == DateTimePicker.NOT_SELECTED)
                {
                    this.DataClass.SetValue("ExchangeTableValidTo", null);
                }
                else
                {
                    this.DataClass.SetValue("ExchangeTableValidTo", value);
                }
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Default constructor
        /// </summary>
        public ExchangeTableInfo()
        {
            // Starts an empty record for a new exchange table.
            this.mDataClass = new DataClass("ecommerce.exchangetable");
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dr">Datarow with the object data</param>
        public ExchangeTableInfo(DataRow dr)
        {
            // Wraps an existing row, such as the first row of a query result, so the properties
            // read that row's values.
            this.mDataClass = new DataClass("ecommerce.exchangetable", dr);
        }

        #endregion
    }
}
