/*
 * Holds one order item as a DataClass of class "ecommerce.orderitem" and exposes its columns as
 * typed properties. Each getter converts the stored value through ValidationHelper with a default
 * of 0 or String.Empty. Each setter writes the value unchanged into the same DataClass, so no
 * column is cleared to null here. The item links to its order and to a SKU by ID, and it also
 * carries a SKU name, unit price and unit count in its own columns.
 */
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.Ecommerce
{
    /// <summary>
    /// OrderItemInfo.
    /// </summary>
    public class OrderItemInfo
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
        /// Unit price.
        /// </summary>
        public virtual double OrderItemUnitPrice
        {
            get
            {
                // A missing or non-numeric price reads as 0, so this property cannot tell a zero
                // price from an unset one.
                return ValidationHelper.GetDouble(this.DataClass.GetValue("OrderItemUnitPrice"), 0);
            }
            set
            {
                this.DataClass.SetValue("OrderItemUnitPrice", value);
            }
        }


        /// <summary>
        /// Order ID.
        /// </summary>
        public virtual int OrderItemOrderID
        {
            get
            {
                // Links the item to its order. A value of 0 means the column is empty or not a
                // number, and the setter stores 0 as is rather than as null.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("OrderItemOrderID"), 0);
            }
            set
            {
                this.DataClass.SetValue("OrderItemOrderID", value);
            }
        }


        /// <summary>
        /// Order item ID (key).
        /// </summary>
        public virtual int OrderItemID
        {
            get
            {
                // Key of the item record. An empty column reads as 0.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("OrderItemID"), 0);
            }
            set
            {
                this.DataClass.SetValue("OrderItemID", value);
            }
        }


        /// <summary>
        /// SKU name.
        /// </summary>
        public virtual string OrderItemSKUName
        {
            get
            {
                return ValidationHelper.GetString(this.DataClass.GetValue("OrderItemSKUName"), String.Empty);
            }
            set
            {
                this.DataClass.SetValue("OrderItemSKUName", value);
            }
        }


        /// <summary>
        /// SKU ID.
        /// </summary>
        public virtual int OrderItemSKUID
        {
            get
            {
                return ValidationHelper.GetInteger(this.DataClass.GetValue("OrderItemSKUID"), 0);
            }
            set
            {
                this.DataClass.SetValue("OrderItemSKUID", value);
            }
        }


        /// <summary>
        /// Unit count.
        /// </summary>
        public virtual int OrderItemUnitCount
        {
            get
            {
                // The unit count is stored as given: the setter accepts 0 and negative values
                // without checking.
                return ValidationHelper.GetInteger(this.DataClass.GetValue("OrderItemUnitCount"), 0);
            }
            set
            {
                this.DataClass.SetValue("OrderItemUnitCount", value);
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Default constructor
        /// </summary>
        public OrderItemInfo()
        {
            // Starts an empty order item record.
            this.mDataClass = new DataClass("ecommerce.orderitem");
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dr">Datarow with the object data</param>
        public OrderItemInfo(DataRow dr)
        {
            // Wraps an existing data row so the properties read and write that row's values.
            this.mDataClass = new DataClass("ecommerce.orderitem", dr);
        }

        #endregion
    }
}
