using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling OrderStatusInfo management.
    /// </summary>
    public static class OrderStatusInfoProvider
    {
        #region "OrderStatus CRUD operations"

        /// <summary>
        /// Returns <see cref="OrderStatusInfo" /> from database according to <paramref name="orderStatusId" />.
        /// </summary>
        /// <param name="orderStatusId">Order status ID for identify <see cref="OrderStatusInfo" /></param>
        public static OrderStatusInfo GetOrderStatusInfo(int orderStatusId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            OrderStatusInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderStatusId;
            
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns <see cref="OrderStatusInfo" /> from database according to <paramref name="orderStatusName" />.
        /// </summary>
        /// <param name="orderStatusName">Order status name for identify <see cref="OrderStatusInfo" /></param>
        public static OrderStatusInfo GetOrderStatusInfo(string orderStatusName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusInfo result = null;
            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectall", null, "StatusName = '" + orderStatusName.Replace("'", "''") + "'");

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns all it order statuses based on given <paramref name="status" /> <see cref="StatusEnum" />.
        /// </summary>
        /// <param name="status">Status type</param>
        public static DataSet GetStatuses(StatusEnum status)
        {
            string where = null;

            switch (status)
            {
                case StatusEnum.Enabled:
                    where = "StatusEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where = "StatusEnabled = 0";
                    break;
            }
            
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.orderstatus.selectall", null, where, "StatusDisplayName");
        }


        /// <summary>
        /// Saves <paramref name="orderStatus" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="orderStatus"><see cref="OrderStatusInfo" /> to save.</param>
        public static void SetOrderStatusInfo(OrderStatusInfo orderStatus)
        {
            if (orderStatus != null)
            {
                if (orderStatus.StatusID > 0)
                {
                    orderStatus.DataClass.Update();
                }
                else
                {
                    orderStatus.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[OrderStatusInfoProvider.SetOrderStatusInfo]: No OrderStatusInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="OrderStatusInfo" /> with given <paramref name="orderStatusId" />.
        /// </summary>
        /// <param name="orderStatusId">Order status ID for identify <see cref="OrderStatusInfo" /> which will be deleted.</param>
        public static void DeleteOrderStatusInfo(int orderStatusId)
        {
            if (orderStatusId > 0)
            {
                OrderStatusInfo orderStatusObj = OrderStatusInfoProvider.GetOrderStatusInfo(orderStatusId);
                if (orderStatusObj != null)
                {
                    orderStatusObj.DataClass.Delete();
                }
            }
        }


        /// <summary>
        /// Moves status one step up.
        /// </summary>
        /// <param name="statusId">Status ID</param>
        public static void MoveStatusUp(int statusId)
        {
            if (statusId > 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@StatusID";
                parameters[0, 1] = statusId;
                
                cn.ExecuteQuery("ecommerce.orderstatus.InitStatusOrders", parameters);
                cn.ExecuteQuery("ecommerce.orderstatus.MoveStatusUp", parameters);
            }
        }


        /// <summary>
        /// Moves status one step down.
        /// </summary>
        /// <param name="statusId">Status ID</param>
        public static void MoveStatusDown(int statusId)
        {
            if (statusId > 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@StatusID";
                parameters[0, 1] = statusId;

                cn.ExecuteQuery("ecommerce.orderstatus.InitStatusOrders", parameters);
                cn.ExecuteQuery("ecommerce.orderstatus.MoveStatusDown", parameters);
            }
        }


        /// <summary>
        /// Returns last status order.
        /// </summary>
        public static int GetLastStatusOrder()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.getlastorder", null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Order is in the first column
                return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            }

            return 0;
        }


        /// <summary>
        /// Returns first enabled order status.
        /// </summary>
        public static OrderStatusInfo GetFirstEnabledStatus()
        {
            OrderStatusInfo result = null;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.selectFirstEnabledStatus", null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new OrderStatusInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns true if there are any object dependencies - Object is used by another objects.
        /// </summary>
        /// <param name="orderStatusId">Order status ID to check</param>
        public static bool CheckDependencies(int orderStatusId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = orderStatusId;

            DataSet ds = cn.ExecuteQuery("ecommerce.orderstatus.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }

        #endregion
    }
}
