using System.Text;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.Ecommerce
{
    /// <summary>
    /// InternalStatusInfo data container class.
    /// </summary>
	public partial class InternalStatusInfo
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
                return mDataClass;
            }
        }

		/// <summary>
		/// InternalStatusEnabled
		/// </summary>
		public virtual bool InternalStatusEnabled
		{
			get
			{
				return ValidationHelper.GetBoolean(DataClass.GetValue("InternalStatusEnabled"), false);
			}
			set
			{
				DataClass.SetValue("InternalStatusEnabled", value);
			}
		}
		/// <summary>
		/// InternalStatusID
		/// </summary>
		public virtual int InternalStatusID
		{
			get
			{
				return ValidationHelper.GetInteger(DataClass.GetValue("InternalStatusID"), 0);
			}
			set
			{
				DataClass.SetValue("InternalStatusID", value);
			}
		}		
		/// <summary>
		/// InternalStatusName
		/// </summary>
		public virtual string InternalStatusName
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("InternalStatusName"), "");
			}
			set
			{
				DataClass.SetValue("InternalStatusName", value);
			}
		}
		/// <summary>
		/// InternalStatusDisplayName
		/// </summary>
		public virtual string InternalStatusDisplayName
		{
			get
			{
				return ValidationHelper.GetString(DataClass.GetValue("InternalStatusDisplayName"), "");
			}
			set
			{
				DataClass.SetValue("InternalStatusDisplayName", value);
			}
		}
		#endregion
				
		
		#region "Constructors"
	
		/// <summary>
		/// Constructor - Creates an empty InternalStatusInfo object.
		/// </summary>
		public InternalStatusInfo()
		{
			mDataClass = new DataClass("ecommerce.internalstatus");
		}


		/// <summary>
		/// Constructor - Creates a new InternalStatusInfo object from the DataRow.
		/// </summary>
		/// <param name="dr">DataRow with the ecommerce.internalstatus data</param>
		public InternalStatusInfo(DataRow dr)
		{
            mDataClass = new DataClass("ecommerce.internalstatus", dr);
        }
		
		#endregion

		
		#region "Public and private methods"

        #endregion

    }
}
