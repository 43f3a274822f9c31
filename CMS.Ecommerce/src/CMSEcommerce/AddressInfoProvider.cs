using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling AddressInfo management.
    /// </summary>
    public static class AddressInfoProvider
    {
        #region "Address CRUD operations"

        /// <summary>
        /// Returns <see cref="AddressInfo" /> from database according to <paramref name="addressId" />.
        /// </summary>
        /// <param name="addressId">Address ID for identify <see cref="AddressInfo" /></param>
        public static AddressInfo GetAddressInfo(int addressId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            AddressInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = addressId;

            DataSet ds = cn.ExecuteQuery("ecommerce.address.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new AddressInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns <see cref="AddressInfo" /> from database according to <paramref name="addressName" />.
        /// </summary>
        /// <param name="addressName">Address name for identify <see cref="AddressInfo" /></param>
        public static AddressInfo GetAddressInfo(string addressName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            AddressInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@AddressName";
            parameters[0, 1] = addressName;
            
            DataSet ds = cn.ExecuteQuery("ecommerce.address.selectByName", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new AddressInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Saves <paramref name="address" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="address"><see cref="AddressInfo" /> to save.</param>
        public static void SetAddressInfo(AddressInfo address)
        {
            if (address != null)
            {
                if (address.AddressID > 0)
                {
                    address.DataClass.Update();
                }
                else
                {
                    address.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[AddressInfoProvider.SetAddressInfo]: No AddressInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="AddressInfo" /> with given <paramref name="addressId" />.
        /// </summary>
        /// <param name="addressId">Address ID for identify <see cref="AddressInfo" /> which will be deleted.</param>
        public static void DeleteAddressInfo(int addressId)
        {
            AddressInfo addressObj = AddressInfoProvider.GetAddressInfo(addressId);
            if (addressObj != null)
            {
                addressObj.DataClass.Delete();
            }
        }


        /// <summary>
        /// Returns all user addresses. 
        /// </summary>
        /// <param name="customerId">Customer Id</param>
        /// <param name="showBilling">Billing address</param>
        /// <param name="showShipping">Shipping address</param>
        /// <param name="onlyEnabled">only enabled addresses</param>
        public static DataSet GetAddressesForCustomer(int customerId, bool showBilling, bool showShipping, bool onlyEnabled)
        {
            string where = "AddressCustomerID=" + customerId;
            if (onlyEnabled)
            {
                where += " AND AddressEnabled=1";
            }
            if ((!showBilling) || (!showShipping))
            {
                if (showBilling)
                {
                    where += " AND AddressIsBilling=1";
                }
                if (showShipping)
                {
                    where += " AND AddressIsShipping=1";
                }
            }
            
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.address.selectall", null, where);
        }

        #endregion


        #region "Misc methods."

        /// <summary>
        /// Returns user address name.
        /// </summary>
        /// <param name="addressInfoObj"></param>
        public static string GetAddressName(AddressInfo addressInfoObj)
        {
            string result = "";
            if (addressInfoObj != null)
            {
                result += addressInfoObj.AddressPersonalName;
                if (addressInfoObj.AddressLine1 != "")
                {
                    result += ", " + addressInfoObj.AddressLine1;
                }
                if (addressInfoObj.AddressLine2 != "")
                {
                    result += ", " + addressInfoObj.AddressLine2;
                }
                result += ", " + addressInfoObj.AddressCity;
            }
            return result;
        }

        #endregion
    }
}
