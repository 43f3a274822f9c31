using System;
using System.Data;

using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// ExchangeTableInfo management.
    /// </summary>
    public static class ExchangeTableInfoProvider
    {
        #region "ExchangeTableInfo object"


        /// <summary>
        /// Returns an ExchangeTableInfo for given exchange table ID.
        /// </summary>
        /// <param name="exchangeTableId">Exchange table ID</param>
        public static ExchangeTableInfo GetExchangeTableInfo(int exchangeTableId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ExchangeTableInfo exchangeTable = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = exchangeTableId;

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                exchangeTable = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }

            return exchangeTable;
        }


        /// <summary>
        /// Returns an ExchangeTableInfo for given exchange table name.
        /// </summary>
        /// <param name="tableName">Exchange table name</param>
        public static ExchangeTableInfo GetExchangeTableInfo(string tableName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ExchangeTableInfo exchangeTable = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@TableName";
            parameters[0, 1] = tableName;

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.selectByName", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                exchangeTable = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }

            return exchangeTable;
        }


        /// <summary>
        /// Updates exchange table definition.
        /// If exchange table doesn't exist it creates a new one
        /// </summary>
        /// <param name="exchangeTable">ExchangeTableInfo object.</param>
        public static void SetExchangeTableInfo(ExchangeTableInfo exchangeTable)
        {
            if (exchangeTable != null)
            {
                if (exchangeTable.ExchangeTableID > 0)
                {
                    // Update the changes
                    exchangeTable.DataClass.Update();
                }
                else
                {
                    // Insert new exchange table
                    exchangeTable.DataClass.Insert();
                }
                return;
            }
            else
            {
                throw new Exception("[ExchangeTableInfoProvider.SetExchangeTableInfo]: No ExchangeTableInfo object set.");
            }
        }


        /// <summary>
        /// Deletes ExchangeTableInfo.
        /// </summary>
        /// <param name="exchangeTableId">Exchange table ID</param>
        public static void DeleteExchangeTableInfo(int exchangeTableId)
        {
            ExchangeTableInfo exchangeTable = GetExchangeTableInfo(exchangeTableId);

            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = exchangeTableId;
            cn.ExecuteQuery("ecommerce.exchangetable.DeleteDependencies", parameters);

            if (exchangeTable != null)
            {
                exchangeTable.DataClass.Delete();
            }

        }

        #endregion


        /// <summary>
        /// Gets list of rates for a specified exchange table
        /// </summary>
        /// <param name="tableId">Exchange table ID</param>
        public static DataSet GetRatesByTableID(int tableId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = tableId;
            return cn.ExecuteQuery("ecommerce.exchangetable.selectRates", parameters);

        }


        /// <summary>
        /// Sets the rate with given tableId and CurrencyId
        /// </summary>
        /// <param name="rateId">Id of exchange rate</param>
        /// <param name="CurrencyId">Id of currency the rate applies to</param>
        /// <param name="rateValue">Rate value</param>
        /// <param name="tableId">Id of table the rate is being set in</param>
        public static void SetRateByRateId(int rateId, int CurrencyId, double rateValue, int tableId)
        {
            ExchangeRateInfo exchangeRateObj = new ExchangeRateInfo();
            exchangeRateObj.ExchagneRateID = rateId;
            exchangeRateObj.ExchangeRateToCurrencyID = CurrencyId;
            exchangeRateObj.ExchangeRateValue = rateValue;
            exchangeRateObj.ExchangeTableID = tableId;
            ExchangeRateInfoProvider.SetExchangeRateInfo(exchangeRateObj);
        }


        /// <summary>
        /// Gets the last valid exchange table
        /// </summary>
        public static ExchangeTableInfo GetLastValidExchangeTableInfo()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ExchangeTableInfo exchangeTable = null;

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangetable.SelectLastValid", null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                exchangeTable = new ExchangeTableInfo(ds.Tables[0].Rows[0]);
            }

            return exchangeTable;
        }


        /// <summary>
        /// Applies the exchange rate to print the value in different currencies.
        /// </summary>
        /// <param name="value">Value to print.</param>
        /// <param name="exchangeRate">Exchange rate to user.</param>
        public static double ApplyExchangeRate(double value, double exchangeRate)
        {
            if (exchangeRate <= 0.0)
            {
                return value;
            }
            else
            {
                return value / exchangeRate;
            }
        }


        /// <summary>
        /// Returns dataset of exchange tables.
        /// </summary>
        public static DataSet GetExchangeTables()
        {
            return GetExchangeTables(null, null);
        }


        /// <summary>
        /// Returns dataset of exchange tables.
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by condition.</param>
        public static DataSet GetExchangeTables(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.exchangetable.selectall", null, where, orderBy);
        }
    }
}
