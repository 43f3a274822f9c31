/*
 * Holds one manufacturer record as typed properties over a DataClass bound to the
 * "ecommerce.manufacturer" class, which stores the field values and can save or delete the row.
 * Each getter reads a named column and converts it with a fallback of false, 0 or an empty string.
 * Each setter writes the raw value back under the same column name. A record is built either empty
 * or from a DataRow the caller already holds.
 */
using System.Data;

using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.CMSEcommerce;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Manufacturer info data container class.
    /// </summary>
    public class ManufacturerInfo
    {       
        #region "Private variables"

        /// <summary>
        /// This is set only in the constructors and exposed read-only, so a record keeps one
        /// DataClass for its whole life.
        /// </summary>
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
        /// Indicates if the object is enabled
        /// </summary>
        public virtual bool ManufacturerEnabled
        {
            get
            {
                // A missing value reads as false, so a record without this column set counts as
                // disabled.
                return ValidationHelper.GetBoolean(DataClass.GetValue("ManufacturerEnabled"), false);
            }
            set
            {
                DataClass.SetValue("ManufacturerEnabled", value);
            }
        }


        /// <summary>
        /// Manufacturer ID
        /// </summary>
        public virtual int ManufacturerID
        {
            get
            {
                // Zero is the fallback when no ID is stored, as on an object built with the
                // parameterless constructor.
                return ValidationHelper.GetInteger(DataClass.GetValue("ManufacturerID"), 0);
            }
            set
            {
                DataClass.SetValue("ManufacturerID", value);
            }
        }


        /// <summary>
        /// Manufacturer display name
        /// </summary>
        public virtual string ManufacturerDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("ManufacturerDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("ManufacturerDisplayName", value);
            }
        }


        /// <summary>
        /// Manufacturer homepage
        /// </summary>
        public virtual string ManufactureHomepage
        {
            get
            {
                // The property and the column share the name ManufactureHomepage, so a rename must
                // change both together.
                return ValidationHelper.GetString(DataClass.GetValue("ManufactureHomepage"), "");
            }
            set
            {
                DataClass.SetValue("ManufactureHomepage", value);
            }
        }
        #endregion

        
        #region "Constructors"

        /// <summary>
        /// Constructor, creates empty object with all fields initialized to default values.
        /// </summary>
        public ManufacturerInfo()
        {
            mDataClass = new DataClass("ecommerce.manufacturer");          
        }


        /// <summary>
        /// Constructor, creates object and fills it with data from given dataRow.
        /// </summary>        
        /// <param name="dr">Db row (DataSet.Row) with data</param>        
        public ManufacturerInfo(DataRow dr)
        {
            // Wraps the given row under the same class name; the row's column names must match
            // those the properties read.
            mDataClass = new DataClass("ecommerce.manufacturer", dr);
        }
        #endregion
    }
}
