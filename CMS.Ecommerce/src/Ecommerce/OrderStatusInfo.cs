/*
 * Holds one order status as a DataClass of class "ecommerce.orderstatus" and exposes its columns
 * as typed properties. Getters fall back to 0, false or String.Empty when a column is empty, and
 * setters write values unchanged into the same DataClass. Besides its key, a status carries a code
 * name, a display name, an enabled flag and a sort position.
 */
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// OrderStatusInfo.
    /// </summary>
    public class OrderStatusInfo
    {
        #region "Variables"

        /// <summary>
        /// Backing record for all properties, assigned only by the constructors.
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
        /// Status order.
        /// </summary>
        public virtual int StatusOrder
        {
            get
            {
                // Sort position of the status. An empty column reads as 0.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("StatusOrder"), 0);
            }
            set
            {
                this.DataClass.SetValue("StatusOrder", value);
            }
        }


        /// <summary>
        /// Status ID (key).
        /// </summary>
        public virtual int StatusID
        {
            get
            {
                // Key of the status record. An empty column reads as 0.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("StatusID"), 0);
            }
            set
            {
                this.DataClass.SetValue("StatusID", value);
            }
        }


        /// <summary>
        /// Enabled.
        /// </summary>
        public virtual bool StatusEnabled
        {
            get
            {
                // An empty or unconvertible value reads as false, so a status counts as disabled
                // until the flag is set.
                return ValidationHelper.GetBoolean(this.DataClass.GetValue("StatusEnabled"), false);
            }
            set
            {
                this.DataClass.SetValue("StatusEnabled", value);
            }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string StatusDisplayName
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("StatusDisplayName"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("StatusDisplayName", value);
            }
        }


        /// <summary>
        /// Status name (code).
        /// </summary>
        public virtual string StatusName
        {
            get
            {
                // Code name, kept apart from StatusDisplayName. An empty column reads as
                // String.Empty.
                return ValidationHelper.GetString(this.DataClass.GetValue("StatusName"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("StatusName", value);
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Default constructor
        /// </summary>
        public OrderStatusInfo()
        {
            // Starts an empty order status record.
            this.mDataClass = new DataClass("ecommerce.orderstatus");
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dr">Datarow with the object data</param>
        public OrderStatusInfo(DataRow dr)
        {
            // Wraps an existing data row, for example one row of a query result.
            this.mDataClass = new DataClass("ecommerce.orderstatus", dr);
        }

        #endregion
    }
}
