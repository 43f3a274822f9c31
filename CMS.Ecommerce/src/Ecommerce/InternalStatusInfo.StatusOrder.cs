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
    public partial class InternalStatusInfo
    {
        #region "Properties"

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

        #endregion
    }
}
