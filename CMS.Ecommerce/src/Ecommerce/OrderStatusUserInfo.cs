/*
 * Records one change of an order's status: which order, the status it moved from and to, who made
 * the change, when, and an optional note. Values live in a DataClass bound to
 * "ecommerce.OrderStatusUser"; typed getters read them with fallbacks, and setters write them back
 * by column name. OrderStatusUserInfoProvider builds these from query rows and saves them through
 * DataClass, choosing insert or update by OrderStatusUserID. The two optional links, the previous
 * status and the changing user, store null in place of zero, so zero never reaches the database
 * for them.
 */
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.Ecommerce;
using CMS.EventLog;
using CMS.CMSEcommerce;
using CMS.ExtendedControls;

namespace CMS.Ecommerce
{
    /// <summary>
    /// OrderStatusUser data container class.
    /// </summary>
    public class OrderStatusUserInfo
    {       
        #region "Private variables"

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
        /// Order ID
        /// </summary>
        public virtual int OrderID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderID", value);
            }
        }


        /// <summary>
        /// ID of new status
        /// </summary>
        public virtual int ToStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("ToStatusID"), 0);
            }
            set
            {
                DataClass.SetValue("ToStatusID", value);
            }
        }


        /// <summary>
        /// ID of user who changed the status
        /// </summary>
        public virtual int ChangedByUserID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("ChangedByUserID"), 0);
            }
            set
            {
                // Zero means no user, so null is stored instead; reading the value back then
                // relies on the getter's fallback of 0.
                if (value == 0)
                {
                    DataClass.SetValue("ChangedByUserID", null);
                }
                else
                {
                    DataClass.SetValue("ChangedByUserID", value);
                }
            }
        }


        /// <summary>
        /// Optional note
        /// </summary>
        public virtual string Note
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("Note"), "");
            }
            set
            {
                DataClass.SetValue("Note", value);
            }
        }


        /// <summary>
        /// Date, when the status was changed
        /// </summary>
        public virtual DateTime Date
        {
            get
            {
                // With no stored date the getter returns DateTimePicker.NOT_SELECTED, so callers
                // compare against that constant instead of checking for null.
                return ValidationHelper.GetDateTime(DataClass.GetValue("Date"), DateTimePicker.NOT_SELECTED);
            }
            set
            {
                DataClass.SetValue("Date", value);
            }
        }


        /// <summary>
        /// Order status user ID
        /// </summary>
        public virtual int OrderStatusUserID
        {
            get
            {
                // Zero here, as on a new object, makes the provider insert a row; a positive value
                // makes it update.
                return ValidationHelper.GetInteger(DataClass.GetValue("OrderStatusUserID"), 0);
            }
            set
            {
                DataClass.SetValue("OrderStatusUserID", value);
            }
        }


        /// <summary>
        /// ID of previous status
        /// </summary>
        public virtual int FromStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("FromStatusID"), 0);
            }
            set
            {
                // A missing previous status is stored as null when 0 is set, and the getter's
                // fallback turns it back into 0 on read.
                if (value == 0)
                {
                    DataClass.SetValue("FromStatusID", null);
                }
                else
                {
                    DataClass.SetValue("FromStatusID", value);
                }
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor, creates empty object with all fields initialized to default values.
        /// </summary>
        public OrderStatusUserInfo()
        {
            // Starts with no values, so every ID reads as 0 and Date reads as NOT_SELECTED until
            // they are set.
            mDataClass = new DataClass("ecommerce.OrderStatusUser");            
        }


        /// <summary>
        /// Constructor, creates object and fills it with data from given dataRow.
        /// </summary>        
        /// <param name="dr">Db row (DataSet.Row) with data</param>        
        public OrderStatusUserInfo(DataRow dr)
        {
            // The provider uses this to wrap the first row of its select.
            mDataClass = new DataClass("ecommerce.OrderStatusUser", dr);
        }
        #endregion
    }
}
