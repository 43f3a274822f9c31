using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// DepartmentInfo data container class.
    /// </summary>
    public class DepartmentInfo
    {
        #region "Variables"

        /// <summary>
        /// DataClass instance.
        /// </summary>
        private DataClass mDataClass;

        #endregion

        
        #region "Properties"

        /// <summary>
        /// Returns the DataClass of the DepartmentInfo.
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
        /// Department name
        /// </summary>
        public virtual string DepartmentName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("DepartmentName"), "");
            }
            set
            {
                DataClass.SetValue("DepartmentName", value);
            }
        }

        /// <summary>
        /// Department Id
        /// </summary>
        public virtual int DepartmentID
        {
            get
            {
                return ValidationHelper.GetInteger(DataClass.GetValue("DepartmentID"), 0);
            }
            set
            {
                DataClass.SetValue("DepartmentID", value);
            }
        }

        /// <summary>
        /// Department display name.
        /// </summary>
        public virtual string DepartmentDisplayName
        {
            get
            {
                return ValidationHelper.GetString(DataClass.GetValue("DepartmentDisplayName"), "");
            }
            set
            {
                DataClass.SetValue("DepartmentDisplayName", value);
            }
        }

        #endregion

        
        #region "Constructors"

        /// <summary>
        /// Constructor - Creates an empty Department instance.
        /// </summary>
        public DepartmentInfo()
        {
            mDataClass = new DataClass("ecommerce.department");
        }


        /// <summary>
        /// Constructor - Creates a new Department instance from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public DepartmentInfo(DataRow dr)
        {
            mDataClass = new DataClass("ecommerce.department", dr);
        }

        #endregion
    }
}
