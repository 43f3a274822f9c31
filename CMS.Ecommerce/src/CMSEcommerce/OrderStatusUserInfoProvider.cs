/*
 * Reads, saves and deletes rows of order status history through named queries, getting a fresh
 * connection in each method. Single-row reads wrap the first returned row in an
 * OrderStatusUserInfo, and that object's DataClass then carries out the insert, update or delete.
 * Deletes load the row first, so they go through the read path, while the list read returns the
 * raw DataSet unchanged.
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
    /// Class providing OrderStatusUserInfo management.
    /// </summary>
    public static class OrderStatusUserInfoProvider
    {
        /// <summary>
        /// Returns OrderStatusUserInfo structure for specified orderStatusUser.
        /// </summary>
        /// <param name="orderStatusUserId">OrderStatusUser id</param>
        public static OrderStatusUserInfo GetOrderStatusUserInfo(int orderStatusUserId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderStatusUserInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            // Each query parameter is one row of this array: the name goes in column 0 and the
            // value in column 1, and the third column is left unset.
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderStatusUserId;
            DataSet ds = cn.ExecuteQuery("ecommerce.OrderStatusUser.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is used; when the select returns nothing the method returns
                // null rather than throwing.
                result = new OrderStatusUserInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified OrderStatusUserInfo.
        /// </summary>
        /// <param name="orderStatusUser">OrderStatusUserInfo to set</param>                
        public static void SetOrderStatusUserInfo(OrderStatusUserInfo orderStatusUser)
        {
            if (orderStatusUser != null)
            {
                // An ID above zero means the row already exists and is updated; zero, as on a
                // freshly constructed object, or a negative ID leads to an insert.
                if (orderStatusUser.OrderStatusUserID > 0)
                {
                    orderStatusUser.DataClass.Update();
                }
                else
                {
                    orderStatusUser.DataClass.Insert();
                }
            }
            else
            {
                // A null argument is a caller error and throws a general Exception naming this
                // method.
                throw new Exception("[OrderStatusUserInfoProvider.SetOrderStatusUserInfo]: No OrderStatusUserInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified orderStatusUser.
        /// </summary>
        /// <param name="orderStatusUserId">OrderStatusUser id</param>
        public static void DeleteOrderStatusUserInfo(int orderStatusUserId)
        {
            // Loading first turns an unknown ID into a silent no-op, at the cost of one extra
            // select before the delete.
            OrderStatusUserInfo infoObj = GetOrderStatusUserInfo(orderStatusUserId);
            if (infoObj != null)
            {
                infoObj.DataClass.Delete();
            }
        }


        /// <summary>
        /// Returns DataSet of the all OrderStatusUserInfo objects inside the order
        /// </summary>
        /// <param name="orderId">Order id</param>
        public static DataSet GetOrderStatusList(int orderId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@OrderID";
            parameters[0, 1] = orderId;           

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.OrderStatusUser.selectlist", parameters);
        }
    }
}
