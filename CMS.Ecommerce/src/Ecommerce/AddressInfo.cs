/*
 * Holds one e-commerce address as typed properties over a wrapped DataClass of the class
 * "ecommerce.address". Each getter reads a named field and converts it, with a default of 0, "" or
 * false when the value is missing. Each setter writes the value back to the same field. The
 * country and state setters store null in place of a non-positive ID. The parameterless
 * constructor seeds flags and text fields with defaults. The DataRow constructor wraps existing
 * data without adding defaults.
 */
using System.Text;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.Ecommerce
{
    /// <summary>
    /// AddressInfo data container class.
    /// </summary>
	public class AddressInfo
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
                // There is no setter, so the wrapped instance is set only by the constructors and
                // cannot be replaced.
                return mDataClass;
            }
        }

		/// <summary>
		/// AddressCustomerID
		/// </summary>
		public virtual int AddressCustomerID
		{
			get
			{
				// A missing or non-numeric customer ID reads as 0.
				return ValidationHelper.GetInteger(DataClass.GetValue("AddressCustomerID"), 0);
			}
			set
			{
				DataClass.SetValue("AddressCustomerID", value);
			}
		}
		/// <summary>
		/// AddressZip
		/// </summary>
		public virtual string AddressZip
		{
			get
			{
				// A null value reads as "", which the != "" checks in OrderInfoProvider.GetAddress
				// rely on.
				return ValidationHelper.GetString(DataClass.GetValue("AddressZip"), "");
			}
			set
			{
				DataClass.SetValue("AddressZip", value);
			}
		}
		/// <summary>
		/// AddressStateID
		/// </summary>
		public virtual int AddressStateID
		{
			get
			{
				return ValidationHelper.GetInteger(DataClass.GetValue("AddressStateID"), 0);
			}
			set
			{
                // A zero or negative ID is stored as null. For example, setting 0 clears the
                // state, and the getter then reads 0 back through its default.
                if (ValidationHelper.GetInteger(value, 0) > 0)
                {
                    DataClass.SetValue("AddressStateID", value);
                }
                else
                {
                    DataClass.SetValue("AddressStateID", null);
                }
			}
		}
		/// <summary>
		/// AddressPhone
		/// </summary>
		public virtual string AddressPhone
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressPhone"), "");
			}
			set
			{
				DataClass.SetValue("AddressPhone", value);
			}
		}
		/// <summary>
		/// AddressCountryID
		/// </summary>
		public virtual int AddressCountryID
		{
			get
			{
				return ValidationHelper.GetInteger(DataClass.GetValue("AddressCountryID"), 0);
			}
			set
			{
                // Works the same way as the state setter: a non-positive country ID is stored as
                // null.
                if (ValidationHelper.GetInteger(value, 0) > 0)
                {
                    DataClass.SetValue("AddressCountryID", value);
                }
                else
                {
                    DataClass.SetValue("AddressCountryID", null);
                }
			}
		}
		/// <summary>
		/// AddressID
		/// </summary>
		public virtual int AddressID
		{
			get
			{
				// OrderInfoProvider.SetOrderInfo uses an ID above zero to tell an update from an
				// insert, and the same value here reads as 0 when it is unset.
				return ValidationHelper.GetInteger(DataClass.GetValue("AddressID"), 0);
			}
			set
			{
				DataClass.SetValue("AddressID", value);
			}
		}		
		/// <summary>
		/// AddressName
		/// </summary>
		public virtual string AddressName
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressName"), "");
			}
			set
			{
				DataClass.SetValue("AddressName", value);
			}
		}
		/// <summary>
		/// AddressPersonalName
		/// </summary>
		public virtual string AddressPersonalName
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressPersonalName"), "");
			}
			set
			{
				DataClass.SetValue("AddressPersonalName", value);
			}
		}
		/// <summary>
		/// AddressLine1
		/// </summary>
		public virtual string AddressLine1
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressLine1"), "");
			}
			set
			{
				DataClass.SetValue("AddressLine1", value);
			}
		}
		/// <summary>
		/// AddressEnabled
		/// </summary>
		public virtual bool AddressEnabled
		{
			get
			{
				// A missing value reads as false, although the parameterless constructor seeds
				// true.
				return ValidationHelper.GetBoolean(DataClass.GetValue("AddressEnabled"), false);
			}
			set
			{
				DataClass.SetValue("AddressEnabled", value);
			}
		}
		/// <summary>
		/// AddressLine2
		/// </summary>
		public virtual string AddressLine2
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressLine2"), "");
			}
			set
			{
				DataClass.SetValue("AddressLine2", value);
			}
		}
		/// <summary>
		/// AddressCity
		/// </summary>
		public virtual string AddressCity
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("AddressCity"), "");
			}
			set
			{
				DataClass.SetValue("AddressCity", value);
			}
		}
		/// <summary>
		/// AddressIsShipping
		/// </summary>
		public bool AddressIsShipping
		{
			// This property is not virtual, unlike most other properties here, so subclasses
			// cannot override it.
			get
			{
				return ValidationHelper.GetBoolean(DataClass.GetValue("AddressIsShipping"), false);
			}
			set
			{
				DataClass.SetValue("AddressIsShipping", value);
			}
		}
		/// <summary>
		/// AddressIsBilling
		/// </summary>
		public bool AddressIsBilling
		{
			get
			{
				return ValidationHelper.GetBoolean(DataClass.GetValue("AddressIsBilling"), false);
			}
			set
			{
				DataClass.SetValue("AddressIsBilling", value);
			}
		}
		#endregion
				
		
		#region "Constructors"
	
		/// <summary>
		/// Constructor - Creates an empty AddressInfo object.
		/// </summary>
		public AddressInfo()
		{
			// The class name passed here binds the container to the "ecommerce.address" data
			// definition.
			mDataClass = new DataClass("ecommerce.address");
			// A new address starts enabled and is neither a shipping nor a billing address. Its
			// text fields are "" rather than null. The country and state IDs are left unset, so
			// they read as 0.
			mDataClass.SetValue("AddressEnabled", true);
			mDataClass.SetValue("AddressIsShipping", false);
			mDataClass.SetValue("AddressIsBilling", false);
			mDataClass.SetValue("AddressCity", "");
			mDataClass.SetValue("AddressZip", "");
			mDataClass.SetValue("AddressLine1", "");
			mDataClass.SetValue("AddressLine2", "");
			mDataClass.SetValue("AddressName", "");
			mDataClass.SetValue("AddressPersonalName", "");
		}


		/// <summary>
		/// Constructor - Creates a new AddressInfo object from the DataRow.
		/// </summary>
		/// <param name="dr">DataRow with the ecommerce.address data</param>
		public AddressInfo(DataRow dr)
		{
            // Every value comes from the row, and none of the defaults from the parameterless
            // constructor are applied.
            mDataClass = new DataClass("ecommerce.address", dr);
        }
		
		#endregion

		
		#region "Public and private methods"

        #endregion

    }
}
