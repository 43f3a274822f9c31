/*
 * Holds one discount coupon as typed properties over a wrapped DataClass of the class
 * "ecommerce.discountcoupon". The date properties map DataHelper.DATETIME_NOT_SELECTED to a
 * database null in both directions, so an unset date survives a save and a load. IsValid combines
 * the optional start and end dates into an inclusive window, which it checks against the current
 * local time.
 */
using System;
using System.Text;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.Ecommerce
{
    /// <summary>
    /// DiscountCouponInfo data container class.
    /// </summary>
	public class DiscountCouponInfo
	{
		#region "Variables"

		/// <summary>
		/// DataClass.
		/// </summary>
		private DataClass mDataClass;		

		#endregion

		
		#region "Properties"

        /// <summary>
        /// Data container instance.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                // There is no setter, so the container is fixed once a constructor has run.
                return mDataClass;
            }
        }

		/// <summary>
		/// DiscountCouponIsExcluded
		/// </summary>
		public virtual bool DiscountCouponIsExcluded
		{
			get
			{
				return ValidationHelper.GetBoolean(DataClass.GetValue("DiscountCouponIsExcluded"), false);
			}
			set
			{
				DataClass.SetValue("DiscountCouponIsExcluded", value);
			}
		}
		/// <summary>
		/// DiscountCouponID
		/// </summary>
		public virtual int DiscountCouponID
		{
			get
			{
				return ValidationHelper.GetInteger(DataClass.GetValue("DiscountCouponID"), 0);
			}
			set
			{
				DataClass.SetValue("DiscountCouponID", value);
			}
		}		
		/// <summary>
		/// DiscountCouponValue
		/// </summary>
		public virtual double DiscountCouponValue
		{
			get
			{
				// A missing value reads as 0.
				return ValidationHelper.GetDouble(DataClass.GetValue("DiscountCouponValue"), 0);
			}
			set
			{
				DataClass.SetValue("DiscountCouponValue", value);
			}
		}
		/// <summary>
		/// DiscountCouponValidTo
		/// </summary>
		public virtual DateTime DiscountCouponValidTo
		{
			get
			{
				// A null or missing date reads as the DATETIME_NOT_SELECTED sentinel rather than
				// throwing.
				return ValidationHelper.GetDateTime(DataClass.GetValue("DiscountCouponValidTo"), DataHelper.DATETIME_NOT_SELECTED);
			}
			set
			{
                // The sentinel is written as null, so the round trip is null to sentinel and back
                // to null.
                if (ValidationHelper.GetDateTime(value, DataHelper.DATETIME_NOT_SELECTED) == DataHelper.DATETIME_NOT_SELECTED)
                {
                    DataClass.SetValue("DiscountCouponValidTo", null);
                }
                else
                {
				    DataClass.SetValue("DiscountCouponValidTo", value);
                }
			}
		}
		/// <summary>
		/// DiscountCouponCode
		/// </summary>
		public virtual string DiscountCouponCode
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("DiscountCouponCode"), "");
			}
			set
			{
				DataClass.SetValue("DiscountCouponCode", value);
			}
		}
		/// <summary>
		/// DiscountCouponIsFlatValue
		/// </summary>
		public virtual bool DiscountCouponIsFlatValue
		{
			get
			{
				return ValidationHelper.GetBoolean(DataClass.GetValue("DiscountCouponIsFlatValue"), false);
			}
			set
			{
				DataClass.SetValue("DiscountCouponIsFlatValue", value);
			}
		}
		/// <summary>
		/// DiscountCouponDisplayName
		/// </summary>
		public virtual string DiscountCouponDisplayName
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("DiscountCouponDisplayName"), "");
			}
			set
			{
				DataClass.SetValue("DiscountCouponDisplayName", value);
			}
		}
		/// <summary>
		/// DiscountCouponValidFrom
		/// </summary>
		public virtual DateTime DiscountCouponValidFrom
		{
			get
			{
				// Like the end date, an unset start date reads as the sentinel.
				return ValidationHelper.GetDateTime(DataClass.GetValue("DiscountCouponValidFrom"), DataHelper.DATETIME_NOT_SELECTED);
			}
			set
			{
                // Works like the end-date setter, turning the sentinel into null.
                if (ValidationHelper.GetDateTime(value, DataHelper.DATETIME_NOT_SELECTED) == DataHelper.DATETIME_NOT_SELECTED)
                {
                    DataClass.SetValue("DiscountCouponValidFrom", null);
                }
                else
                {
				    DataClass.SetValue("DiscountCouponValidFrom", value);
                }
			}
		}
		#endregion
				
		
		#region "Constructors"
	
		/// <summary>
		/// Constructor - Creates an empty DiscountCouponInfo object.
		/// </summary>
		public DiscountCouponInfo()
		{
			// No defaults are seeded, so the flags read false, the value reads 0 and both dates
			// read the sentinel until they are set.
			mDataClass = new DataClass("ecommerce.discountcoupon");
		}


		/// <summary>
		/// Constructor - Creates a new DiscountCouponInfo object from the DataRow.
		/// </summary>
		/// <param name="dr">DataRow with the ecommerce.discountcoupon data</param>
		public DiscountCouponInfo(DataRow dr)
		{
            // Every value comes from the row as it is.
            mDataClass = new DataClass("ecommerce.discountcoupon", dr);
        }
		
		#endregion

		
		#region "Public and private methods"

        /// <summary>
        ///  Returns true if the discount is valid (current date).
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // An unset bound leaves that side open, and both ends are inclusive. For example,
                // an unset start with an end date of yesterday gives false. DateTime.Now is read
                // once for each bound, so the two checks can see slightly different times.
                return (((DiscountCouponValidFrom == DataHelper.DATETIME_NOT_SELECTED) || (DiscountCouponValidFrom <= DateTime.Now)) &&
                  ((DiscountCouponValidTo == DataHelper.DATETIME_NOT_SELECTED) || (DiscountCouponValidTo >= DateTime.Now)));
            }
        }
        #endregion

    }
}
