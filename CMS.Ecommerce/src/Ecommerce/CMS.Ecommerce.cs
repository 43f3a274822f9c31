/*
 * Wraps customer records and per-country tax class records around a DataClass container, and
 * defines two enums for shopping cart mode and status. Each typed property reads its column from
 * the container through ValidationHelper, which is given a fallback value, and writes back with
 * DataClass.SetValue. The container is therefore the only state, and every property is a view of
 * one named column in it. Several customer setters store null instead of a zero or non-positive ID
 * or an empty string. CustomerInfo serializes by copying each property and the whole container,
 * and its deserialization constructor must restore the container before any property setter runs.
 */
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
	/// <summary>
	/// Customer information.
	/// </summary>
	[Serializable]
	public class CustomerInfo : System.Runtime.Serialization.ISerializable
	{
		#region "Variables"

		/// <summary>
		/// Data container with all data.
		/// </summary>
        private DataClass mDataClass;

		#endregion


		#region "Properties"

		/// <summary>
		/// Data container with all data.
		/// </summary>
        public DataClass DataClass
        {
            get
            {
                // Returns the same container that every typed property reads and writes, so a
                // value set through DataClass.SetValue under a property's column name is what that
                // property's getter returns.
                return mDataClass;
            }
        }
		
		
		/// <summary>
		/// Currency ID.
		/// </summary>
		public virtual int CustomerPreferredCurrencyID
		{
			get
			{
                // 0 is the fallback handed to the helper, which pairs with the setter below
                // storing null in place of 0.
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerPreferredCurrencyID"), 0);
			}
			set
			{
                // Only exactly 0 becomes null; a negative ID such as -1 is stored as -1.
                // CustomerStateID and CustomerUserID differ: they null anything not above 0.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("CustomerPreferredCurrencyID", null);
                }
                else
                {
                    DataClass.SetValue("CustomerPreferredCurrencyID", value);
                }
			}
		}


		/// <summary>
		/// Email.
		/// </summary>
		public virtual string CustomerEmail
		{
			get
			{
                // String.Empty is the fallback handed to the helper, so callers may get an empty
                // string where the column holds no value.
                return ValidationHelper.GetString(DataClass.GetValue("CustomerEmail"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerEmail", value);
			}
		}
				

		/// <summary>
		/// Payment option ID.
		/// </summary>
		public virtual int CustomerPrefferedPaymentOptionID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerPrefferedPaymentOptionID"), 0);
			}
			set
			{
                // Same rule as the preferred currency: 0 is stored as null, and any other value,
                // negatives included, is stored unchanged.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("CustomerPrefferedPaymentOptionID", null);
                }
                else
                {
                    DataClass.SetValue("CustomerPrefferedPaymentOptionID", value);
                }
			}
		}
				

		/// <summary>
		/// Fax.
		/// </summary>
		public virtual string CustomerFax
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerFax"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerFax", value);
			}
		}
				

		/// <summary>
		/// True if customer is enabled.
		/// </summary>
		public virtual bool CustomerEnabled
		{
			get
			{
                // false is the fallback handed to the helper; the setter stores the bool as given,
                // with no null mapping.
                return ValidationHelper.GetBoolean(DataClass.GetValue("CustomerEnabled"), false);
			}
			set
			{
                DataClass.SetValue("CustomerEnabled", value);
			}
		}


		/// <summary>
		/// Shipping option ID.
		/// </summary>
		public virtual int CustomerPreferredShippingOptionID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerPreferredShippingOptionID"), 0);
			}
			set
			{
                // 0 maps to null, and a value such as 7 or -3 is stored as is.
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("CustomerPreferredShippingOptionID", null);
                }
                else
                {
                    DataClass.SetValue("CustomerPreferredShippingOptionID", value);
                }
			}
		}
				

		/// <summary>
		/// Country id.
		/// </summary>
		public virtual int CustomerCountryID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerCountryID"), 0);
			}
			set
			{
                // 0 maps to null, so the getter then falls back to 0 and a caller cannot tell
                // "unset" from "set to 0".
                if (ValidationHelper.GetInteger(value, 0) == 0)
                {
                    DataClass.SetValue("CustomerCountryID", null);
                }
                else
                {
                    DataClass.SetValue("CustomerCountryID", value);
                }
			}
		}


		/// <summary>
		/// StateID.
		/// </summary>
		public virtual int CustomerStateID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerStateID"), 0);
			}
			set
			{
                // Only IDs above 0 are stored. Both 0 and a negative such as -5 become null, so
                // the getter afterwards yields its fallback of 0, not -5.
                if (ValidationHelper.GetInteger(value, 0) > 0)
                {
                    DataClass.SetValue("CustomerStateID", value);
                }
                else
                {
                    DataClass.SetValue("CustomerStateID", null);
                }
			}
		}


		/// <summary>
		/// UserID, link to CMS_User, if customer is accessible from CMS desk.
		/// </summary>
		public virtual int CustomerUserID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerUserID"), 0);
			}
			set
			{
                // Same positive-only rule as CustomerStateID: a value of 12 is stored, while 0 or
                // -1 clears the column to null.
                if (ValidationHelper.GetInteger(value, 0) > 0)
                {
                    DataClass.SetValue("CustomerUserID", value);
                }
                else
                {
                    DataClass.SetValue("CustomerUserID", null);
                }
			}
		}
				

		/// <summary>
		/// CustomerID.
		/// </summary>
		public virtual int CustomerID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CustomerID"), 0);
			}
			set
			{
                // No zero-to-null rule here, so setting 0 writes the number 0 into the container.
                DataClass.SetValue("CustomerID", value);
			}
		}
				

		/// <summary>
		/// Customer Last Name.
		/// </summary>
		public virtual string CustomerLastName
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerLastName"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerLastName", value);
			}
		}


		/// <summary>
		/// Phone.
		/// </summary>
		public virtual string CustomerPhone
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerPhone"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerPhone", value);
			}
		}
				

		/// <summary>
		/// First name.
		/// </summary>
		public virtual string CustomerFirstName
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerFirstName"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerFirstName", value);
			}
		}
				

		/// <summary>
		/// Company name.
		/// </summary>
		public virtual string CustomerCompany
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerCompany"), String.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerCompany", value);
			}
		}
				

		/// <summary>
		/// Customer guid.
		/// </summary>
		public virtual Guid CustomerGUID
		{
			get
			{
                // Guid.Empty is the fallback handed to the helper, and the setter stores
                // Guid.Empty as an ordinary value rather than null.
                return ValidationHelper.GetGuid(DataClass.GetValue("CustomerGUID"), Guid.Empty);
			}
			set
			{
                DataClass.SetValue("CustomerGUID", value);
			}
		}
				

		/// <summary>
		/// Tax Registration id.
		/// </summary>
		public virtual string CustomerTaxRegistrationID
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerTaxRegistrationID"), String.Empty);
			}
			set
			{
                // Only the exact empty string becomes null. A string of spaces is stored
                // unchanged, and a null value is passed to SetValue as null anyway.
                if (value != String.Empty)
                {
                    DataClass.SetValue("CustomerTaxRegistrationID", value);
                }
                else
                {
                    DataClass.SetValue("CustomerTaxRegistrationID", null);
                }
			}
		}
				

		/// <summary>
		/// Organization id.
		/// </summary>
		public virtual string CustomerOrganizationID
		{
			get
			{
                return ValidationHelper.GetString(DataClass.GetValue("CustomerOrganizationID"), String.Empty);
			}
			set
			{
                // Same rule as the tax registration ID: "" is stored as null, and anything else is
                // stored as given.
                if (value != String.Empty)
                {
                    DataClass.SetValue("CustomerOrganizationID", value);
                }
                else
                {
                    DataClass.SetValue("CustomerOrganizationID", null);
                }
			}
		}

		#endregion


        #region "Serializable Members"

        /// <summary>
        /// Method used to serialize the context info.
        /// </summary>
        /// <param name="info">SerializationInfo object</param>
        /// <param name="context">Streaming context</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Each value is written as its getter returns it, so an unset ID goes out as the
            // getter's fallback of 0 and an unset string as an empty string. The whole container
            // is also added under its own key after these.
            info.AddValue("CustomerCompany", CustomerCompany);
            info.AddValue("CustomerCountryID", CustomerCountryID);
            info.AddValue("CustomerEmail", CustomerEmail);
            info.AddValue("CustomerEnabled", CustomerEnabled);
            info.AddValue("CustomerFax", CustomerFax);
            info.AddValue("CustomerFirstName", CustomerFirstName);
            info.AddValue("CustomerGUID", CustomerGUID);
            info.AddValue("CustomerID", CustomerID);
            info.AddValue("CustomerLastName", CustomerLastName);
            info.AddValue("CustomerOrganizationID", CustomerOrganizationID);
            info.AddValue("CustomerPhone", CustomerPhone);
            info.AddValue("CustomerPreferredCurrencyID", CustomerPreferredCurrencyID);
            info.AddValue("CustomerPreferredShippingOptionID", CustomerPreferredShippingOptionID);
            info.AddValue("CustomerPrefferedPaymentOptionID", CustomerPrefferedPaymentOptionID);
            info.AddValue("CustomerStateID", CustomerStateID);
            info.AddValue("CustomerTaxRegistrationID", CustomerTaxRegistrationID);
            info.AddValue("CustomerUserID", CustomerUserID);

            // DataClass
            info.AddValue("CustomerDataClass", this.DataClass);
        }


        /// <summary>
        /// Constructor for de-serialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public CustomerInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // DataClass
            this.mDataClass = (DataClass)info.GetValue("CustomerDataClass", typeof(DataClass));                

            // This runs only after mDataClass has been restored above, because every setter writes
            // into DataClass and would dereference a null container otherwise. Each value passes
            // back through its setter, so the normalising rules apply again. A CountryID
            // serialized as 0 is stored as null, and a TaxRegistrationID serialized as "" becomes
            // null too.
            CustomerCompany = (string)info.GetValue("CustomerCompany", typeof(string));
            CustomerCountryID = (int)info.GetValue("CustomerCountryID", typeof(int));
            CustomerEmail = (string)info.GetValue("CustomerEmail", typeof(string));
            CustomerEnabled = (bool)info.GetValue("CustomerEnabled", typeof(bool));
            CustomerFax = (string)info.GetValue("CustomerFax", typeof(string));
            CustomerFirstName = (string)info.GetValue("CustomerFirstName", typeof(string));
            CustomerGUID = (Guid)info.GetValue("CustomerGUID", typeof(Guid));
            CustomerID = (int)info.GetValue("CustomerID", typeof(int));
            CustomerLastName = (string)info.GetValue("CustomerLastName", typeof(string));
            CustomerOrganizationID = (string)info.GetValue("CustomerOrganizationID", typeof(string));
            CustomerPhone = (string)info.GetValue("CustomerPhone", typeof(string));
            CustomerPreferredCurrencyID = (int)info.GetValue("CustomerPreferredCurrencyID", typeof(int));
            CustomerPreferredShippingOptionID = (int)info.GetValue("CustomerPreferredShippingOptionID", typeof(int));
            CustomerPrefferedPaymentOptionID = (int)info.GetValue("CustomerPrefferedPaymentOptionID", typeof(int));
            CustomerStateID = (int)info.GetValue("CustomerStateID", typeof(int));
            CustomerTaxRegistrationID = (string)info.GetValue("CustomerTaxRegistrationID", typeof(string));
            // The positive-only rule applies here as well, so a UserID serialized as 0 leaves the
            // column null in the restored container.
            CustomerUserID = (int)info.GetValue("CustomerUserID", typeof(int));
        }

        #endregion


		#region "Constructors"

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CustomerInfo()
		{
            // Binds a new container to the customer class name; the properties work only once this
            // has run, since each one goes through the container.
            mDataClass = new DataClass("ecommerce.customer");
        }


        /// <summary>
        /// Constructor - Creates a new instance of the CustomerInfo class from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the customer data</param>
		public CustomerInfo(DataRow dr)
		{
            // Wraps the given row in a container for the customer class, so the properties read
            // that row's columns by the names used in the getters.
            mDataClass = new DataClass("ecommerce.customer", dr);
		}

		#endregion
	}


 	/// <summary>
	/// Tax class country information.
	/// </summary>
	public class TaxClassCountryInfo
	{
		#region "Variables"

		/// <summary>
		/// Data container with all data.
		/// </summary>
        private DataClass mDataClass;

		#endregion


		#region "Properties"

		/// <summary>
		/// Data container with all data.
		/// </summary>
        public DataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }
		
		
		/// <summary>
		/// Double attribute TaxValue.
		/// </summary>
		public virtual double TaxValue
		{
			get
			{
                // 0 is the fallback handed to the helper, and nothing here checks the range. How
                // the value is applied is signalled by IsFlatValue, which by its comment marks a
                // fixed amount.
                return ValidationHelper.GetDouble(DataClass.GetValue("TaxValue"), 0);
			}
			set
			{
                DataClass.SetValue("TaxValue", value);
			}
		}
				
		
		/// <summary>
		/// Integer attribute CountryID.
		/// </summary>
		public virtual int CountryID
		{
			get
			{
                return ValidationHelper.GetInteger(DataClass.GetValue("CountryID"), 0);
			}
			set
			{
                // Unlike the customer ID setters, this stores 0 as the number 0 rather than null,
                // and TaxClassID below does the same.
                DataClass.SetValue("CountryID", value);
			}
		}


		/// <summary>
		/// Integer attribute TaxClassID.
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
        /// If true value represents the fixed amount.
		/// </summary>
		public virtual bool IsFlatValue
		{
			get
			{
                // false is the fallback handed to the helper when the column has no usable value.
                return ValidationHelper.GetBoolean(DataClass.GetValue("IsFlatValue"), false);
			}
			set
			{
                DataClass.SetValue("IsFlatValue", value);
			}
		}

		#endregion


		#region "Constructors"

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TaxClassCountryInfo()
		{
            // Binds a new container to the tax class country class name; properties can be read or
            // set only after this.
            mDataClass = new DataClass("ecommerce.taxclasscountry");
        }


        /// <summary>
        /// Constructor - Creates a new instance of the TaxClassCountryInfo class from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the tax class country data</param>
		public TaxClassCountryInfo(DataRow dr)
        {
            // Wraps the given row so TaxValue, CountryID, TaxClassID and IsFlatValue read that
            // row's columns of the same names.
            mDataClass = new DataClass("ecommerce.taxclasscountry", dr);
		}

		#endregion
	}
	
	
	/// <summary>
	/// Shoping cart mode enum.
	/// </summary>
	public enum ShopingCartModeEnum
	{
		/// <summary>
		/// Existing account.
		/// </summary>
		ExistingAccount = 0,

		/// <summary>
		/// New account.
		/// </summary>
		NewAccount = 1,

		/// <summary>
		/// Anonymous customer.
		/// </summary>
		AnonymousCustomer = 2
	}


	/// <summary>
	/// Status enum.
	/// </summary>
	public enum StatusEnum
	{
		/// <summary>
		/// Enabled.
		/// </summary>
		Enabled = 1,

		/// <summary>
		/// Disabled.
		/// </summary>
		Disabled = 2,

		/// <summary>
		/// Both.
		/// </summary>
		Both = 3
	}
}
