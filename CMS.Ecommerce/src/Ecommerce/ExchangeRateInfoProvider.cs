using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.Ecommerce
{
    /// <summary>
    /// Class for handling ExchangeRateInfo management.
    /// </summary>
    public static class ExchangeRateInfoProvider
    {
        #region "ExchangeRate CRUD operations"

        /// <summary>
        /// Returns <see cref="ExchangeRateInfo" /> from database according to <paramref name="exchangeRateId" />.
        /// </summary>
        /// <param name="exchangeRateId">Exchange rate ID for identify <see cref="ExchangeRateInfo" /></param>
        public static ExchangeRateInfo GetExchangeRateInfo(int exchangeRateId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ExchangeRateInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = exchangeRateId;

            DataSet ds = cn.ExecuteQuery("ecommerce.exchangerate.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new ExchangeRateInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns <see cref="ExchangeRateInfo" /> from database according to <paramref name="currencyId" /> and <paramref name="exchangeTableId" />.
        /// </summary>
        /// <param name="currencyId">Currency ID for identify <see cref="ExchangeRateInfo" /></param>
        /// <param name="exchangeTableId">Exchange table ID for identify <see cref="ExchangeRateInfo" /></param>
        public static ExchangeRateInfo GetExchangeRateInfo(int currencyId, int exchangeTableId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            ExchangeRateInfo result = null;
            
            DataSet ds = cn.ExecuteQuery("ecommerce.exchangerate.selectall", null, "ExchangeRateToCurrencyID=" + currencyId + " AND ExchangeTableID=" + exchangeTableId);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new ExchangeRateInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Saves <paramref name="exchangeRate" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="exchangeRate"><see cref="ExchangeRateInfo" /> to save.</param>
        public static void SetExchangeRateInfo(ExchangeRateInfo exchangeRate)
        {
            if (exchangeRate != null)
            {
                if (exchangeRate.ExchagneRateID > 0)
                {
                    exchangeRate.DataClass.Update();
                }
                else
                {
                    exchangeRate.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[ExchangeRateInfoProvider.SetExchangeRateInfo]: No ExchangeRateInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="ExchangeRateInfo" /> with given <paramref name="exchangeRateId" />.
        /// </summary>
        /// <param name="exchangeRateId">Exchange rate ID for identify <see cref="ExchangeRateInfo" /> which will be deleted.</param>
        public static void DeleteExchangeRateInfo(int exchangeRateId)
        {
            ExchangeRateInfo exchangeRateObj = ExchangeRateInfoProvider.GetExchangeRateInfo(exchangeRateId);
            if (exchangeRateObj != null)
            {
                exchangeRateObj.DataClass.Delete();
            }
        }

        #endregion
    }
}
