/*
 * Manages internal order statuses: it loads one by ID or by name, saves it, deletes it, tests
 * whether other data still refers to it, and lists statuses filtered by their enabled flag. Each
 * call gets its own connection and runs a named query with an array of parameters. Loaded rows
 * become InternalStatusInfo objects, whose DataClass performs the insert, update or delete.
 * DeleteInternalStatusInfo does not call CheckDependencies itself, so any such check is left to
 * the caller.
 */
using System;
using System.Data;
using CMS.SiteProvider;
using CMS.EventLog;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;


namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing InternalStatusInfo management.
    /// </summary>
    public static class InternalStatusInfoProvider
    {
        /// <summary>
        /// Returns InternalStatusInfo structure for specified internalStatus.
        /// </summary>
        /// <param name="internalStatusId">InternalStatus id</param>
        public static InternalStatusInfo GetInternalStatusInfo(int internalStatusId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            InternalStatusInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = internalStatusId;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // The first returned row becomes the result; an empty result gives null.
                result = new InternalStatusInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Returns InternalStatusInfo structure for specified internalStatus.
        /// </summary>
        /// <param name="internalStatusName">InternalStatus name</param>
        public static InternalStatusInfo GetInternalStatusInfo(string internalStatusName)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            InternalStatusInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            // A lookup by name uses its own query and parameter name; if several rows came back,
            // only the first would be used.
            parameters[0, 0] = "@InternalStatusName";
            parameters[0, 1] = internalStatusName;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.SelectByInternalStatusName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new InternalStatusInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified InternalStatusInfo.
        /// </summary>
        /// <param name="internalStatus">InternalStatusInfo to set</param>                
        public static void SetInternalStatusInfo(InternalStatusInfo internalStatus)
        {
            if (internalStatus != null)
            {
                // As in the other providers here, a positive ID updates and anything else inserts,
                // so an object loaded from the database is always updated.
                if (internalStatus.InternalStatusID > 0)
                {
                    internalStatus.DataClass.Update();
                }
                else
                {
                    internalStatus.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[InternalStatusInfoProvider.SetInternalStatusInfo]: No InternalStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified internalStatus.
        /// </summary>
        /// <param name="internalStatusId">InternalStatus id</param>
        public static void DeleteInternalStatusInfo(int internalStatusId)
        {
            // An ID with no matching row returns null here, and the delete is then skipped without
            // error.
            InternalStatusInfo infoObj = GetInternalStatusInfo(internalStatusId);
            if (infoObj != null)
            {
                infoObj.DataClass.Delete();
            }
        }


        /// <summary>
        /// Indicates whether there are any depending activitites in some other table
        /// </summary>
        /// <param name="internalStatusId">InternalStatus ID</param>
        public static bool CheckDependencies(int internalStatusId)
        {
            bool result = false;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = internalStatusId;
            DataSet ds = cn.ExecuteQuery("ecommerce.internalstatus.CheckDependencies", parameters);
            // Any returned row, whatever it holds, counts as a dependency; an empty result yields
            // false.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Returns DataSet of all Internal order statuses
        /// </summary>
        /// <param name="status">Determine condition fot selecting only enabled or disabled statuses</param>
        public static DataSet GetStatuses(StatusEnum status)
        {
            string where = null;
            // Enabled filters on InternalStatusEnabled = 1 and Disabled on 0; any other StatusEnum
            // value leaves the filter null, so every status is returned.
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "InternalStatusEnabled = 1";
                    break;
                case StatusEnum.Disabled:
                    where = "InternalStatusEnabled = 0";
                    break;
            }
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // No parameters are passed; the filter and the sort by display name go to the query as
            // its WHERE and ORDER BY parts.
            return cn.ExecuteQuery("ecommerce.internalstatus.selectall", null, where, "InternalStatusDisplayName");
        }
    }
}
