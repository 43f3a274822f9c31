using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// PublicStatusInfo data container class.
    /// </summary>
    public class PublicStatusInfo
    {
        #region "Variables"

        /// <summary>
        /// DataClass instance.
        /// </summary>
        private DataClass mDataClass;

        #endregion

        
        #region "Properties"

        /// <summary>
        /// Returns the DataClass of the PublicStatusInfo.
        /// </summary>
        public DataClass DataClass
        {
            get
            {
                return mDataClass;
            }
        }

        #endregion


        #region "Public properties"

        /// <summary>
        /// Public status name
        /// </summary>
        public virtual string PublicStatusName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("PublicStatusName"), "");
            }
            set
            {
                DataClass.SetValue("PublicStatusName", value);
            }
        }

        /// <summary>
        /// Public status Id
        /// </summary>
        public virtual int PublicStatusID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("PublicStatusID"), 0);
            }
            set
            {
                DataClass.SetValue("PublicStatusID", value);
            }
        }

        /// <summary>
        /// Public status enabled
        /// </summary>
        public virtual bool PublicStatusEnabled
        {
            get
            {
                return ValidationHelper.GetBoolean(DataClass.GetValue("PublicStatusEnabled"), false);
            }
            set
            {
                DataClass.SetValue("PublicStatusEnabled", value);
            }
        }

        /// <summary>
        /// Public status display name.
        /// </summary>
        public virtual string PublicStatusDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("PublicStatusDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("PublicStatusDisplayName", value);
            }
        }

        #endregion

        
        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty PublicStatus instance.
        /// </summary>
        public PublicStatusInfo()
        {
            mDataClass = new DataClass("ecommerce.publicstatus");
        }


        /// <summary>
        /// Constructor - Creates a new PublicStatus instance from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public PublicStatusInfo(DataRow dr)
        {
            mDataClass = new DataClass("ecommerce.publicstatus", dr);
        }

        #endregion
    }
}
