using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// CustomerInfoProvider.
    /// </summary>
    public static class CustomerInfoProvider
    {
        /// <summary>
        /// Returns CustomerInfo structure for specified customer.
        /// </summary>
        /// <param name="customerId">Customer id.</param>
        public static CustomerInfo GetCustomerInfo(int customerId)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            CustomerInfo customer = null;
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@Id";
            parameters[0, 1] = customerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.customer.select", parameters);

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                customer = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return customer;
        }


        /// <summary>
        /// Returns CustomerInfo structure for specified customer.
        /// </summary>
        /// <param name="userId">Associated user ID.</param>
        public static CustomerInfo GetCustomerInfoByUserId(int userId)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            CustomerInfo customer = null;

            DataSet ds = cn.ExecuteQuery("ecommerce.customer.selectall", null, "CustomerUserID = "+userId.ToString());

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                customer = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return customer;
        }


        /// <summary>
        /// Returns CustomerInfo structure for specified customer.
        /// </summary>
        /// <param name="customerGuid">Customer GUID</param>
        public static CustomerInfo GetCustomerInfo(Guid customerGuid)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            CustomerInfo customer = null;
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.selectall", null, "CustomerGUID = '" + customerGuid.ToString().Replace("'", "''") + "'");

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                customer = new CustomerInfo(ds.Tables[0].Rows[0]);
            }

            return customer;
        }


        /// <summary>
        /// Sets (updates or inserts) specified customer.
        /// </summary>
        /// <param name="customer">Customer to set</param>
        public static void SetCustomerInfo(CustomerInfo customer)
        {
            if (customer != null)
            {
                if (customer.CustomerID > 0)
                {
                    // Update the customer
                    customer.DataClass.Update();
                }
                else
                {
                    if (customer.CustomerGUID == Guid.Empty)
                    {
                        customer.CustomerGUID = Guid.NewGuid();
                    }
                    // Create new customer
                    customer.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[CustomerInfoProvider.SetCustomerInfo]: No CustomerInfo object set.");
            }
        }


        /// <summary>
        /// Deletes customer specified by customer id.
        /// </summary>
        /// <param name="customerId">Customer id</param>
        public static void DeleteCustomerInfo(int customerId)
        {
            CustomerInfo customerInfo = GetCustomerInfo(customerId);
            if (customerInfo != null)
            {
                // Get the connection
                DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                // User parameters
                parameters[0, 0] = "@Id";
                parameters[0, 1] = customerId;

                cn.ExecuteQuery("ecommerce.customer.DeleteDependencies", parameters);
                customerInfo.DataClass.Delete();
            }
        }


        /// <summary>
        /// Checks if customer with given id has dependencies and returns result as bool
        /// </summary>
        /// <param name="customerId">Customer id</param>
        /// <returns>True if customer has any dependencies</returns>
        public static bool CheckDependencies(int customerId)
        {
            bool result = false;
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@Id";
            parameters[0, 1] = customerId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.customer.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Returns all customers
        /// </summary>
        public static DataSet GetCustomers()
        {
            return GetCustomers(null, null);
        }


        /// <summary>
        /// Returns customers specified by the supplied where condition and ordered by supplied parameter
        /// </summary>
        /// <param name="where">Multiple where conditions.</param>
        /// <param name="orderBy">Order by expression</param>        
        public static DataSet GetCustomers(string where, string orderBy)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Returns all customers - view only
        /// </summary>
        public static DataSet GetCustomersList()
        {
            return GetCustomersList(null, null);
        }


        /// <summary>
        /// Returns all customers - view only
        /// </summary>
        /// <param name="where">Multiple where conditions.</param>
        /// <param name="orderBy">Order by expression</param>        
        public static DataSet GetCustomersList(string where, string orderBy)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("Ecommerce.Customer.selectlist", null, where, orderBy);
        }
    }
}
