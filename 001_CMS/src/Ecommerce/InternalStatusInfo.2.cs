/*
 * Holds one internal order status: its name, display name, position in the status list, enabled
 * flag and ID. Values sit in a DataClass bound to "ecommerce.internalstatus"; getters read by
 * column name with a fallback, and setters write back. InternalStatusInfoProvider creates these
 * from query rows and saves or deletes them through DataClass, choosing update for a positive
 * InternalStatusID and insert otherwise.
 */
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
    /// InternalStatus data container class.
    /// </summary>
    public class InternalStatusInfo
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
        /// Status name
        /// </summary>
        public virtual string InternalStatusName
        {
            get
            {
                // InternalStatusInfoProvider can look a status up by this name, so this is the
                // value that lookup matches against.
                return ValidationHelper.GetString(DataClass.GetValue("InternalStatusName"), "");
            }
            set
            {
                DataClass.SetValue("InternalStatusName", value);
            }
        }


        /// <summary>
        /// Order of the status in statuses list
        /// </summary>
        public virtual int InternalStatusOrder
        {
            get
            {
                // This value is only stored here; GetStatuses sorts by display name, not by this
                // value.
                return ValidationHelper.GetInteger(DataClass.GetValue("InternalStatusOrder"), 0);
            }
            set
            {
                DataClass.SetValue("InternalStatusOrder", value);
            }
        }


        /// <summary>
        /// Indicates whether the status is enabled
        /// </summary>
        public virtual bool InternalStatusEnabled
        {
            get
            {
                // GetStatuses filters on this column with 1 or 0, and a missing value reads here
                // as false.
                return ValidationHelper.GetBoolean(DataClass.GetValue("InternalStatusEnabled"), false);
            }
            set
            {
                DataClass.SetValue("InternalStatusEnabled", value);
            }
        }


        /// <summary>
        /// Status ID
        /// </summary>
        public virtual int InternalStatusID
        {
            get
            {
                // Zero, the fallback, makes the provider insert on save; a positive value makes it
                // update.
                return ValidationHelper.GetInteger(DataClass.GetValue("InternalStatusID"), 0);
            }
            set
            {
                DataClass.SetValue("InternalStatusID", value);
            }
        }


        /// <summary>
        /// Status display name
        /// </summary>
        public virtual string InternalStatusDisplayName
        {
            get
            {
                // GetStatuses orders its result by this column.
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
        /// Constructor, creates empty object with all fields initialized to default values.
        /// </summary>
        public InternalStatusInfo()
        {
            // An empty object reads InternalStatusID as 0, so saving it inserts a new status.
            mDataClass = new DataClass("ecommerce.internalstatus");          
        }


        /// <summary>
        /// Constructor, creates object and fills it with data from given dataRow.
        /// </summary>        
        /// <param name="dr">Db row (DataSet.Row) with data</param>        
        public InternalStatusInfo(DataRow dr)
        {
            // Both provider lookups use this to wrap the first row returned.
            mDataClass = new DataClass("ecommerce.internalstatus", dr);
        }
        #endregion
    }
}
