using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// PaymentOptionInfoProvider.
    /// </summary>
    public static class PaymentOptionInfoProvider
    {
        /// <summary>
        /// Returns PaymentOptionInfo structure for specified payment option.
        /// </summary>
        /// <param name="paymentOptionId">PaymentOption id</param>    
        public static PaymentOptionInfo GetPaymentOptionInfo(int paymentOptionId)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            PaymentOptionInfo paymentOption = null;
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@Id";
            parameters[0, 1] = paymentOptionId;

            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.select", parameters);

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                paymentOption = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
            }

            return paymentOption;
        }


        /// <summary>
        /// Returns PaymentOptionInfo structure for specified paymentOption.
        /// </summary>
        /// <param name="paymentOptionName">PaymentOption name</param>    
        /// <param name="siteName">Site name</param>
        public static PaymentOptionInfo GetPaymentOptionInfo(string paymentOptionName, string siteName)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            PaymentOptionInfo paymentOption = null;
            object[,] parameters = new object[2, 3];
            // User parameters
            parameters[0, 0] = "@PaymentOptionName";
            parameters[0, 1] = paymentOptionName;

            SiteInfo site = SiteInfoProvider.GetSiteInfo(siteName);
            if (site == null)
            {
                throw new Exception("[PaymentOptionInfoProvider.GetPaymentOptionInfo]: Site with sitename '" + siteName + "' doesn't exist.");
            }
            parameters[1, 0] = "@SiteID";
            parameters[1, 1] = site.SiteID;

            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.SelectByPaymentOptionName", parameters);

            // Create object from DataRow
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                paymentOption = new PaymentOptionInfo(ds.Tables[0].Rows[0]);
            }

            return paymentOption;
        }


        /// <summary>
        /// Sets (updates or inserts) specified paymentOption.
        /// </summary>
        /// <param name="paymentOption">PaymentOption to set</param>
        public static void SetPaymentOptionInfo(PaymentOptionInfo paymentOption)
        {
            if (paymentOption != null)
            {
                if (paymentOption.PaymentOptionID > 0)
                {
                    // Update the paymentOption
                    paymentOption.DataClass.Update();
                }
                else
                {
                    // Create new paymentOption
                    paymentOption.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[PaymentOptionInfoProvider.SetPaymentOptionInfo]: No PaymentOptionInfo object set.");
            }
        }


        /// <summary>
        /// Deletes PaymentOption specified by PaymentOption id.
        /// </summary>
        /// <param name="paymentOptionId">PaymentOption id</param>    
        public static void DeletePaymentOptionInfo(int paymentOptionId)
        {
            PaymentOptionInfo paymentOptionInfo = GetPaymentOptionInfo(paymentOptionId);
            if (paymentOptionInfo != null)
            {
                paymentOptionInfo.DataClass.Delete();
            }
        }


        /// <summary>
        /// Gets the complete list of payment options.
        /// </summary>
        public static DataSet GetPaymentOptions()
        {
            return GetPaymentOptions(null, null);
        }


        /// <summary>
        /// Gets paymentOptions specified by the supplied where condition and ordered by supplied parameter
        /// </summary>
        /// <param name="where">Multiple where conditions.</param>
        /// <param name="orderBy">Order by expression</param>        
        public static DataSet GetPaymentOptions(string where, string orderBy)
        {
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();

            // Get the data
            return cn.ExecuteQuery("ecommerce.paymentoption.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Gets all the payments for the given site.
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="status">Enabled, disabled or all</param>
        public static DataSet GetAllPaymentsForSite(int siteId, StatusEnum status)
        {
            string where = "PaymentOptionSiteID = " + siteId.ToString();
            switch (status)
            {
                case StatusEnum.Enabled:
                    where += " AND PaymentOptionEnabled = 1";
                    break;
                case StatusEnum.Disabled:
                    where += " AND PaymentOptionEnabled = 0";
                    break;
                default:
                    break;
            }
            return GetPaymentOptions(where, "PaymentOptionDisplayName");
        }


        /// <summary>
        /// Checks if payment option with given id has dependencies and returns result as bool
        /// </summary>
        /// <param name="paymentOptionId">Payment option id</param>
        /// <returns>True if payment option has any dependencies</returns>
        public static bool CheckDependencies(int paymentOptionId)
        {
            bool result = false;
            // Get the connection
            DataEngine.GeneralConnection cn = DataEngine.ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            // User parameters
            parameters[0, 0] = "@ID";
            parameters[0, 1] = paymentOptionId;

            // Get the data
            DataSet ds = cn.ExecuteQuery("ecommerce.paymentoption.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Gets the URL for the shopping cart payment method
        /// </summary>
        /// <param name="cartObj">The shopping cart object</param>
        public static string GetPaymentURL(ShoppingCartInfo cartObj)
        {
            if (cartObj != null)
            {
                PaymentOptionInfo po = GetPaymentOptionInfo(cartObj.ShoppingCartPaymentOptionID);
                if (po != null)
                {
                    string url = po.PaymentOptionPaymentGateUrl;
                    // Resolve url macros
                    url = ResolveUrlMacros(url, cartObj.CurrencyInfoObj.CurrencyCode, cartObj.TotalPrice);
                    return url;
                }
            }

            return "";
        }


        /// <summary>
        /// Supported url macros '{%amount%}', '{%currency%}'.
        /// </summary>
        /// <param name="url">Url with macros</param>
        /// <param name="currencyCode">Currency code for use in macro '{%currency%}'</param>
        /// <param name="amount">Amount for use in macro '{%amount%}'</param>        
        public static string ResolveUrlMacros(string url, string currencyCode, double amount)
        {
            if (ValidationHelper.GetString(url, "") == "")
            {
                return "";
            }

            url = url.Replace("{%amount%}", amount.ToString(), StringComparison.OrdinalIgnoreCase);
            url = url.Replace("{%currency%}", currencyCode, StringComparison.OrdinalIgnoreCase);
            return url;
        }

    }
}
