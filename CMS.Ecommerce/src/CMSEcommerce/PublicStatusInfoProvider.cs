using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    public static class PublicStatusInfoProvider
    {
        /// <summary>
        /// Returns PublicStatusInfo structure for specified publicStatus.
        /// </summary>
        /// <param name="publicStatusId">PublicStatus id</param> 
        public static PublicStatusInfo GetPublicStatusInfo(int publicStatusId)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            PublicStatusInfo publicStatus = null;
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@Id";
            parameters[0, 1] = publicStatusId;

            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.select", parameters);

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                publicStatus = new PublicStatusInfo(ds.Tables[0].Rows[0]);
            }

            return publicStatus;
        }


        /// <summary>
        /// Returns PublicStatusInfo structure for specified publicStatus.
        /// </summary>
        /// <param name="publicStatusName">PublicStatus name</param>
        public static PublicStatusInfo GetPublicStatusInfo(string publicStatusName)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            PublicStatusInfo publicStatus = null;
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@PublicStatusName";
            parameters[0, 1] = publicStatusName;

            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.SelectByPublicStatusName", parameters);

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                publicStatus = new PublicStatusInfo(ds.Tables[0].Rows[0]);
            }

            return publicStatus;
        }


        /// <summary>
        /// Sets (updates or inserts) specified publicStatus.
        /// </summary>
        /// <param name="publicStatus">PublicStatus to set</param>
        public static void SetPublicStatusInfo(PublicStatusInfo publicStatus)
        {
            if (publicStatus != null)
            {
                if (publicStatus.PublicStatusID > 0)
                {
                    // Update the publicStatus
                    publicStatus.DataClass.Update();
                }
                else
                {
                    // Create new publicStatus
                    publicStatus.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[PublicStatusInfoProvider.SetPublicStatusInfo]: No PublicStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes PublicStatus specified by PublicStatus id.
        /// </summary>
        /// <param name="publicStatusId">PublicStatus id</param>
        public static void DeletePublicStatusInfo(int publicStatusId)
        {
            PublicStatusInfo publicStatusInfo = GetPublicStatusInfo(publicStatusId);
            if (publicStatusInfo != null)
            {
                publicStatusInfo.DataClass.Delete();
            }
        }


        /// <summary>
        /// Gets the complete list of statuses with option.
        /// </summary>
        /// <param name="status">enabled, disabled or all</param>
        public static DataSet GetStatuses(StatusEnum status)
        {
            string where = null;
            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "PublicStatusEnabled = 1";
                    break;
                case StatusEnum.Disabled:
                    where = "PublicStatusEnabled = 0";
                    break;
                default:
                    break;
            }

            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.publicstatus.selectall", null, where, "PublicStatusDisplayName");
        }


        /// <summary>
        /// Checks if public status with given id has dependencies and returns result as bool
        /// </summary>
        /// <param name="publicStatusId">Public status id</param>
        /// <returns>True if public status has any dependencies</returns>
        public static bool CheckDependencies(int publicStatusId)
        {
            bool result = false;
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@ID";
            parameters[0, 1] = publicStatusId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.publicstatus.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }

    }
}
