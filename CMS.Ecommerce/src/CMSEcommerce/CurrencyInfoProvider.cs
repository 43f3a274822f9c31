using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling CurrencyInfo management.
    /// </summary>
    public static class CurrencyInfoProvider
    {
        #region "Currency CRUD operations"

        /// <summary>
        /// Returns <see cref="CurrencyInfo" /> from database according to <paramref name="currencyId" />.
        /// </summary>
        /// <param name="currencyId">Currency ID for identify <see cref="CurrencyInfo" /></param>
        public static CurrencyInfo GetCurrencyInfo(int currencyId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CurrencyInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = currencyId;

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CurrencyInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns <see cref="CurrencyInfo" /> from database according to <paramref name="currencyName" />.
        /// </summary>
        /// <param name="currencyName">Currency name for identify <see cref="CurrencyInfo" /></param>
        public static CurrencyInfo GetCurrencyInfo(string currencyName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CurrencyInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CurrencyName";
            parameters[0, 1] = currencyName;

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.SelectByCurrencyName", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CurrencyInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Saves <paramref name="currency" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="currency"><see cref="CurrencyInfo" /> to save.</param>
        public static void SetCurrencyInfo(CurrencyInfo currency)
        {
            if (currency != null)
            {
                if (currency.CurrencyID > 0)
                {
                    currency.DataClass.Update();
                }
                else
                {
                    currency.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[CurrencyInfoProvider.SetCurrencyInfo]: No CurrencyInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="CurrencyInfo" /> with given <paramref name="currencyId" />.
        /// </summary>
        /// <param name="currencyId">Currency ID for identify <see cref="CurrencyInfo" /> which will be deleted.</param>
        public static void DeleteCurrencyInfo(int currencyId)
        {
            CurrencyInfo currencyObj = CurrencyInfoProvider.GetCurrencyInfo(currencyId);
            if (currencyObj != null)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = currencyId;
                
                cn.ExecuteQuery("ecommerce.currency.RemoveDependencies", parameters);
                currencyObj.DataClass.Delete();
            }
        }


        /// <summary>
        /// Returns all currencies.
        /// </summary>
        public static DataSet GetAllCurrencies()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.currency.selectall", null);
        }


        /// <summary>
        /// Returns all currencies with present exchange rate.
        /// </summary>
        public static DataSet GetCurrenciesWithExchangeRate()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CurrentDate";
            parameters[0, 1] = DateTime.Now;

            return cn.ExecuteQuery("ecommerce.currency.selectallWithExchangeRate", parameters);
        }


        /// <summary>
        /// Returns true if there are any object dependencies - Object is used by another objects.
        /// </summary>
        /// <param name="currencyId">Currency ID to check</param>
        public static bool CheckDependencies(int currencyId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = currencyId;

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        #endregion


        #region "Main currency methods"

        /// <summary>
        /// Returns main <see cref="CurrencyInfo" />.
        /// </summary>
        public static CurrencyInfo GetMainCurrency()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            CurrencyInfo result = null;

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.SelectMainCurrency", null);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new CurrencyInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }

        #endregion

        
        #region "Rounding & Formating & Exchange rates functions"

        /// <summary>
        /// Rounds price for given currency.
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="currencyId">Currency ID</param>
        public static double RoundTo(double price, int currencyId)
        {
            double result = price;

            CurrencyInfo currency = CurrencyInfoProvider.GetCurrencyInfo(currencyId);
            if (currency != null)
            {
                result = Math.Round(result, currency.CurrencyRoundTo);
            }

            return result;
        }


        /// <summary>
        /// Rounds price for given currency.
        /// </summary>
        /// <param name="price">Price to round</param>
        /// <param name="ciObj"><see cref="CurrencyInfo" /></param>
        public static double RoundTo(double price, CurrencyInfo ciObj)
        {
            double result = price;

            if (ciObj != null)
            {
                result = Math.Round(result, ciObj.CurrencyRoundTo);
            }

            return result;
        }


        /// <summary>
        /// Returns the formated price with currecy from the given currency format.
        /// </summary>
        /// <param name="price">Price to format</param>
        /// <param name="ciObj"><see cref="CurrencyInfo" /></param>
        public static string GetFormatedPrice(double price, CurrencyInfo ciObj)
        {
            if (ciObj != null)
            {
                return String.Format(ciObj.CurrencyFormatString, price);
            }

            return Convert.ToString(price);
        }


        /// <summary>
        /// Returns the formated prize with currecy from the given currency format.
        /// </summary>
        /// <param name="price">Price to format</param>
        /// <param name="ciObj"><see cref="CurrencyInfo" /></param>
        public static string GetFormatedValue(double price, CurrencyInfo ciObj)
        {
            if (ciObj != null)
            {
                string formatString = "{0:0.##}";
                return String.Format(formatString, price);
            }

            return Convert.ToString(price);
        }


        /// <summary>
        /// Returns last valid exchange rate.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        public static double GetLastValidExchangeRate(int currencyId)
        {
            double result = 1;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@CurrencyID";
            parameters[0, 1] = currencyId;
            parameters[1, 0] = "@CurrentDate";
            parameters[1, 1] = DateTime.Now;

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.selectlastvalidrate", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 1);
            }

            return result;
        }


        /// <summary>
        /// Returns current valid exchange rate.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        public static double GetCurrentValidExchangeRate(int currencyId)
        {
            return CurrencyInfoProvider.GetExchangeRate(currencyId, DateTime.Now);
        }


        /// <summary>
        /// Returns valid exchange rate for given currency and time.
        /// </summary>
        /// <param name="currencyId">Currency ID</param>
        /// <param name="time">Time</param>
        public static double GetExchangeRate(int currencyId, DateTime time)
        {
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = currencyId;
            parameters[1, 0] = "@Date";
            parameters[1, 1] = time;

            double result = 1;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.currency.selectactualvalidrate", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = ValidationHelper.GetDouble(ds.Tables[0].Rows[0]["ExchangeRateValue"], 0);
            }

            return result;
        }


        #endregion


        #region "Misc methods"

        /// <summary>
        /// Removes Main currency.
        /// </summary>
        public static void RemoveMainCurrency()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            cn.ExecuteQuery("ecommerce.currency.removemaincurrency", null);
        }

        #endregion
    }
}
