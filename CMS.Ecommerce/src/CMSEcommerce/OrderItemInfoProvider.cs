/*
 * Reads, saves and deletes order lines through named queries, with a new connection obtained per
 * call. A read wraps the first returned row in an OrderItemInfo, and saving or deleting goes
 * through that object's DataClass, which chooses insert or update by its ID. Removing every line
 * of an order is a single query keyed by the order ID, and it does not load the lines first.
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
    /// Class providing OrderItemInfo management.
    /// </summary>
    public static class OrderItemInfoProvider
    {
        /// <summary>
        /// Returns OrderItemInfo structure for specified orderItem.
        /// </summary>
        /// <param name="orderItemId">OrderItem id</param>
        public static OrderItemInfo GetOrderItemInfo(int orderItemId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            OrderItemInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderItemId;
            DataSet ds = cn.ExecuteQuery("ecommerce.orderitem.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Null comes back when no row matches, so callers must check before use;
                // DeleteOrderItemInfo relies on that.
                result = new OrderItemInfo(ds.Tables[0].Rows[0]);
            }
            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified OrderItemInfo.
        /// </summary>
        /// <param name="orderItem">OrderItemInfo to set</param>                
        public static void SetOrderItemInfo(OrderItemInfo orderItem)
        {
            if (orderItem != null)
            {
                // A zero or negative ID inserts a new row; any positive ID updates the existing
                // one.
                if (orderItem.OrderItemID > 0)
                {
                    orderItem.DataClass.Update();
                }
                else
                {
                    orderItem.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[OrderItemInfoProvider.SetOrderItemInfo]: No OrderItemInfo object set.");
            }
        }


        /// <summary>
        /// Deletes All OrderItems for current OrderInfo object.
        /// </summary>
        /// <param name="orderId">OrderID Id</param>
        public static void DeleteAllOrderItems(int orderId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            object[,] parameters = new object[1, 3];
            // Although it is named @Id, this parameter carries the order ID rather than an order
            // item ID, so every line of that order is removed at once.
            parameters[0, 0] = "@Id";
            parameters[0, 1] = orderId;
            // The returned DataSet is not used; the call is made only for the delete it performs.
            cn.ExecuteQuery("ecommerce.orderitem.deleteallitemsbyorderid", parameters);
        }


        /// <summary>
        /// Deletes OrderItem specified by OrderItemID.
        /// </summary>
        /// <param name="orderItemId">OrderItem id</param>
        public static void DeleteOrderItemInfo(int orderItemId)
        {
            OrderItemInfo infoObj = GetOrderItemInfo(orderItemId);
            if (infoObj != null)
            {
                infoObj.DataClass.Delete();
            }
        }
    }
}
