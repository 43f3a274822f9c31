/*
 * Holds one SKU record as a DataClass of class "ecommerce.SKU", exposes its columns as typed
 * properties, and adds an in-memory unit count that is not a column. Getters convert through
 * ValidationHelper with defaults of 0, false, String.Empty or Guid.Empty. Several setters turn a 0
 * or an empty string into a null column, so those fields store no value rather than a zero. The
 * class implements ISerializable by hand: GetObjectData writes the DataClass and every property
 * value under fixed keys, and the deserialization constructor restores the DataClass first and
 * then replays the values through the property setters.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// SKUInfo.
    /// </summary>
    [Serializable]
    public class SKUInfo : ISerializable
    {
        #region "Variables"

        /// <summary>
        /// Backing record for all column properties. Every property except SKUUnits reads and
        /// writes through it, so it must be assigned before any setter runs.
        /// </summary>
        private DataClass mDataClass;
        /// <summary>
        /// Unit count kept only in this field. A SKUInfo built from a DataRow starts with 0 here,
        /// and only the explicit serialization entry carries it across a round trip.
        /// </summary>
        private int mSKUUnits = 0;       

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
        /// Internal status ID.
        /// </summary>
        public virtual int SKUInternalStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUInternalStatusID"), 0);
            }
            set
            {
                // An ID of 0 is stored as a null column rather than as 0, so "no internal status"
                // leaves the column empty. The getter maps that back to 0.
                if(value == 0)
                {
                    this.DataClass.SetValue("SKUInternalStatusID", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUInternalStatusID", value);
                }
            }
        }


        /// <summary>
        /// Department ID.
        /// </summary>
        public virtual int SKUDepartmentID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUDepartmentID"), 0);
            }
            set
            {
                // Unlike the manufacturer, supplier and status IDs, a department ID of 0 is
                // written as 0, not as null.
                this.DataClass.SetValue("SKUDepartmentID", value);
            }
        }


        /// <summary>
        /// Manufacturer ID.
        /// </summary>
        public virtual int SKUManufacturerID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUManufacturerID"), 0);
            }
            set
            {
                // A value of 0 clears the column to null, so a SKU with no manufacturer stores an
                // empty value.
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUManufacturerID", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUManufacturerID", value);
                }
            }
        }


        /// <summary>
        /// Description.
        /// </summary>
        public virtual string SKUDescription
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("SKUDescription"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("SKUDescription", value);
            }
        }


        /// <summary>
        /// Name.
        /// </summary>
        public virtual string SKUName
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("SKUName"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("SKUName", value);
            }
        }


        /// <summary>
        /// SKU ID (key).
        /// </summary>
        public virtual int SKUID
        {
            get
            {
                // Key of the SKU record. An empty column reads as 0.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUID"), 0);
            }
            set
            {
                this.DataClass.SetValue("SKUID", value);
            }
        }


        /// <summary>
        /// SKU number.
        /// </summary>
        public virtual string SKUNumber
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("SKUNumber"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("SKUNumber", value);
            }
        }


        /// <summary>
        /// Enabled.
        /// </summary>
        public virtual bool SKUEnabled
        {
            get
            {
                // An empty or unconvertible value reads as false, so a SKU counts as disabled
                // until the flag is set.
                return ValidationHelper.GetBoolean(this.DataClass.GetValue("SKUEnabled"), false);
            }
            set
            {
                this.DataClass.SetValue("SKUEnabled", value);
            }
        }


        /// <summary>
        /// Available in days.
        /// </summary>
        public virtual int SKUAvailableInDays
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUAvailableInDays"), 0);
            }
            set
            {
                this.DataClass.SetValue("SKUAvailableInDays", value);
            }
        }


        /// <summary>
        /// Public status ID.
        /// </summary>
        public virtual int SKUPublicStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUPublicStatusID"), 0);
            }
            set
            {
                // Same 0-to-null rule as the other optional IDs: 0 means no public status and
                // leaves the column empty.
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUPublicStatusID", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUPublicStatusID", value);
                }
            }
        }


        /// <summary>
        /// Supplier ID.
        /// </summary>
        public virtual int SKUSupplierID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("SKUSupplierID"), 0);
            }
            set
            {
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUSupplierID", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUSupplierID", value);
                }
            }
        }


        /// <summary>
        /// Price.
        /// </summary>
        public virtual double SKUPrice
        {
            get
            {
                // A missing or non-numeric price reads as 0.
                return ValidationHelper.GetDouble(this.DataClass.GetValue("SKUPrice"), 0);
            }
            set
            {
                this.DataClass.SetValue("SKUPrice", value);
            }
        }


        /// <summary>
        /// SKU GUID.
        /// </summary>
        public virtual Guid SKUGUID
        {
            get
            {
                // An empty column reads as Guid.Empty. The setter stores whatever GUID it is
                // given, including Guid.Empty.
                return ValidationHelper.GetGuid(this.DataClass.GetValue("SKUGUID"), Guid.Empty);
            }
            set
            {
                this.DataClass.SetValue("SKUGUID", value);
            }
        }


        /// <summary>
        /// Image path.
        /// </summary>
        public virtual string SKUImagePath
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("SKUImagePath"), String.Empty);
            }
            set
            {
                // An empty string is stored as null, so a cleared path leaves the column empty,
                // and the getter turns that back into String.Empty. Other values, null included,
                // pass straight through.
                if (value == "")
                {
                    this.DataClass.SetValue("SKUImagePath", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUImagePath", value);
                }
            }
        }


        /// <summary>
        /// Weight.
        /// </summary>
        public virtual double SKUWeight
        {
            get
            {
                return ValidationHelper.GetDouble(this.DataClass.GetValue("SKUWeight"), 0);
            }
            set
            {
                // A weight of exactly 0 is stored as null, so it means "not given"; height, width
                // and depth follow the same rule. Reading back an unset dimension yields 0.
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUWeight", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUWeight", value);
                }
            }
        }


        /// <summary>
        /// Height.
        /// </summary>
        public virtual double SKUHeight
        {
            get
            {
                return ValidationHelper.GetDouble(this.DataClass.GetValue("SKUHeight"), 0);
            }
            set
            {
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUHeight", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUHeight", value);
                }
            }
        }


        /// <summary>
        /// Width.
        /// </summary>
        public virtual double SKUWidth
        {
            get
            {
                return ValidationHelper.GetDouble(this.DataClass.GetValue("SKUWidth"), 0);
            }
            set
            {
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUWidth", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUWidth", value);
                }
            }
        }


        /// <summary>
        /// Depth.
        /// </summary>
        public virtual double SKUDepth
        {
            get
            {
                return ValidationHelper.GetDouble(this.DataClass.GetValue("SKUDepth"), 0);
            }
            set
            {
                if (value == 0)
                {
                    this.DataClass.SetValue("SKUDepth", null);
                }
                else
                {
                    this.DataClass.SetValue("SKUDepth", value);
                }
            }
        }

        #endregion


        #region "Functions"

        /// <summary>
        /// Get object data
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The DataClass goes in under its own key, followed by each property value. Key names
            // must match those read by the deserialization constructor, or
            // SerializationInfo.GetValue throws when restoring.
            info.AddValue("SKUInfoDataClass", this.DataClass);
            info.AddValue("SKUAvailableInDays", this.SKUAvailableInDays);
            info.AddValue("SKUDepartmentID", this.SKUDepartmentID);
            // Values are taken through the getters, so an empty column is written as its default,
            // for example 0 for SKUDepth.
            info.AddValue("SKUDepth", this.SKUDepth);
            info.AddValue("SKUDescription", this.SKUDescription);
            info.AddValue("SKUEnabled", this.SKUEnabled);
            info.AddValue("SKUGUID", this.SKUGUID);
            info.AddValue("SKUHeight", this.SKUHeight);
            info.AddValue("SKUID", this.SKUID);
            info.AddValue("SKUImagePath", this.SKUImagePath);
            info.AddValue("SKUInternalStatusID", this.SKUInternalStatusID);
            info.AddValue("SKUManufacturerID", this.SKUManufacturerID);
            info.AddValue("SKUName", this.SKUName);
            info.AddValue("SKUNumber", this.SKUNumber);
            info.AddValue("SKUPrice", this.SKUPrice);
            info.AddValue("SKUPublicStatusID", this.SKUPublicStatusID);
            info.AddValue("SKUSupplierID", this.SKUSupplierID);
            // SKUUnits is not held in the DataClass, so this entry is the only way its value
            // survives serialization.
            info.AddValue("SKUUnits", this.SKUUnits);
            info.AddValue("SKUWeight", this.SKUWeight);
            info.AddValue("SKUWidth", this.SKUWidth);
        }

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public SKUInfo(SerializationInfo info, StreamingContext context)
        {
            // The DataClass must be restored before any property is set, since every setter below
            // writes into it. Setting a property first would dereference a null field.
            this.mDataClass = (DataClass)info.GetValue("SKUInfoDataClass", typeof(DataClass));
            // Each value is unboxed with a cast matching the type written in GetObjectData, then
            // replayed through its setter into the restored DataClass.
            this.SKUAvailableInDays = (int)info.GetValue("SKUAvailableInDays", typeof(int));
            this.SKUDepartmentID = (int)info.GetValue("SKUDepartmentID", typeof(int));
            // Replaying through the setters re-applies their rules: a stored depth of 0, for
            // example, goes back into the DataClass as null.
            this.SKUDepth = (double)info.GetValue("SKUDepth", typeof(double));
            this.SKUDescription = (string)info.GetValue("SKUDescription", typeof(string));
            this.SKUEnabled = (bool)info.GetValue("SKUEnabled", typeof(bool));
            this.SKUGUID = (Guid)info.GetValue("SKUGUID", typeof(Guid));
            this.SKUHeight = (double)info.GetValue("SKUHeight", typeof(double));
            this.SKUID = (int)info.GetValue("SKUID", typeof(int));
            // An image path read as String.Empty from an empty column goes back in as null through
            // the setter.
            this.SKUImagePath = (string)info.GetValue("SKUImagePath", typeof(string));
            // An internal status ID written as 0 is stored as null again, so an empty column stays
            // empty across the round trip.
            this.SKUInternalStatusID = (int)info.GetValue("SKUInternalStatusID", typeof(int));
            this.SKUManufacturerID = (int)info.GetValue("SKUManufacturerID", typeof(int));
            this.SKUName = (string)info.GetValue("SKUName", typeof(string));
            this.SKUNumber = (string)info.GetValue("SKUNumber", typeof(string));
            this.SKUPrice = (double)info.GetValue("SKUPrice", typeof(double));
            this.SKUPublicStatusID = (int)info.GetValue("SKUPublicStatusID", typeof(int));
            this.SKUSupplierID = (int)info.GetValue("SKUSupplierID", typeof(int));
            // Restores the in-memory unit count, which the DataClass does not carry.
            this.SKUUnits = (int)info.GetValue("SKUUnits", typeof(int));
            this.SKUWeight = (double)info.GetValue("SKUWeight", typeof(double));
            this.SKUWidth = (double)info.GetValue("SKUWidth", typeof(double));
        }
        #endregion


        #region "Public properties"

        /// <summary>
        /// SKU Units (not in database)
        /// </summary>
        public int SKUUnits
        {
            get
            {
                return this.mSKUUnits;
            }
            set
            {
                this.mSKUUnits = value;
            }
        }
        #endregion


        #region "Constructors"

        /// <summary>
        /// Default constructor
        /// </summary>
        public SKUInfo()
        {
            // Starts an empty SKU record. SKUUnits stays at its field default of 0.
            this.mDataClass = new DataClass("ecommerce.SKU");
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dr">Datarow with the object data</param>
        public SKUInfo(DataRow dr)
        {
            // Wraps an existing data row. SKUUnits is not read from the row and stays 0.
            this.mDataClass = new DataClass("ecommerce.SKU", dr);
        }

        #endregion
    }
}
