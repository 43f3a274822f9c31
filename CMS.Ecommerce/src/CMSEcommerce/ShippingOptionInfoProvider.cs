using System;
using System.Data;

using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.EmailEngine;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// ShippingOptionInfo management.
    /// </summary>
    public static class ShippingOptionInfoProvider
    {
        #region "ShippingoptionInfo management"

        /// <summary>
        /// Gets a ShippingOptionInfo for given shippingOptionId.
        /// </summary>
        /// <param name="shippingOptionId">shipping option Id</param>
        public static ShippingOptionInfo GetShippingOptionInfo(int shippingOptionId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ShippingOptionInfo shippingOption = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = shippingOptionId;

            DataSet ds = cn.ExecuteQuery("Ecommerce.ShippingOption.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                shippingOption = new ShippingOptionInfo(ds.Tables[0].Rows[0]);
            }

            return shippingOption;
        }


        /// <summary>
        /// Gets the ShippingOptionInfo for given shippingOptionName.
        /// </summary>
        /// <param name="shippingOptionName">Shipping option name</param>
        /// <param name="siteName">Site name</param>
        public static ShippingOptionInfo GetShippingOptionInfo(string shippingOptionName, string siteName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ShippingOptionInfo shippingOption = null;

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@ShippingOptionName";
            parameters[0, 1] = shippingOptionName;
            SiteInfo site = SiteInfoProvider.GetSiteInfo(siteName);
            if (site == null)
            {
                throw new Exception("[ShippingOptionInfoProvider.GetShippingOptionInfo]: Site with sitename '" + siteName + "' doesn't exist.");
            }
            parameters[1, 0] = "@SiteID";
            parameters[1, 1] = site.SiteID;

            DataSet ds = cn.ExecuteQuery("Ecommerce.ShippingOption.SelectByShippingOptionName", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                shippingOption = new ShippingOptionInfo(ds.Tables[0].Rows[0]);
            }

            return shippingOption;
        }


        /// <summary>
        /// Updates a ShippingOptionInfo. If ShippingOptionInfo doesn't exist it creates a new one.
        /// </summary>
        /// <param name="shippingOption">Shipping option</param>
        public static void SetShippingOptionInfo(ShippingOptionInfo shippingOption)
        {
            if (shippingOption != null)
            {
                if (shippingOption.ShippingOptionID > 0)
                {
                    // Update the changes
                    shippingOption.DataClass.Update();
                }
                else
                {
                    // Insert new Shipping option
                    shippingOption.DataClass.Insert();
                }
                return;
            }
            else
            {
                throw new Exception("[ShippingOptionInfoProvider.SetShippingOptionInfo]: No ShippingOptionInfo object set.");
            }
        }


        /// <summary>
        /// Deletes a ShippingOptionInfo.
        /// </summary>
        /// <param name="shippingOptionId">shipping option Id</param>
        public static void DeleteShippingOptionInfo(int shippingOptionId)
        {
            ShippingOptionInfo shippingOption = GetShippingOptionInfo(shippingOptionId);
            if (shippingOption != null)
            {
                shippingOption.DataClass.Delete();
            }
        }

        #endregion


        #region "Other methods"

        /// <summary>
        /// Returns true, if the shipping option has any dependences.
        /// </summary>
        /// <param name="shippingOptionID">Shipping option id</param>
        public static bool CheckDependencies(int shippingOptionID)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = shippingOptionID;

            DataSet ds = cn.ExecuteQuery("ecommerce.ShippingOption.CheckDependencies", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Gets dataset (All shipping options)
        /// </summary>
        public static DataSet GetShippingOptions()
        {
            return GetShippingOptions(null, null);
        }


        /// <summary>
        /// Returns dataset of all shipping options according to specified conditions.
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by cause.</param>
        public static DataSet GetShippingOptions(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.Shippingoption.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Gets dataset (All shipping options that are available for specified site)
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="status">Get enabled/disabled/all shipping options</param>
        public static DataSet GetAllShippingsForSite(int siteId, StatusEnum status)
        {
            string where = "ShippingOptionSiteID = " + siteId.ToString();
            switch (status)
            {
                case StatusEnum.Enabled:
                    where += " AND ShippingOptionEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where += " AND ShippingOptionEnabled = 0";
                    break;
            }
            return GetShippingOptions(where, "ShippingOptionDisplayName");
        }


        /// <summary>
        /// Applies the free shipping limit.
        /// </summary>
        /// <param name="shipping">Shipping value to restrict by the limit.</param>
        /// <param name="totalPrice">Total price that can be compared to the limit.</param>
        /// <param name="siteStoreFreeLimit">Free shipping limit.</param>
        public static double ApplyShippingFreeLimit(double shipping, double totalPrice, double siteStoreFreeLimit)
        {
            if (siteStoreFreeLimit >= 0)
            {
                double defaultShipping = 0;
                if (totalPrice < siteStoreFreeLimit)
                {
                    defaultShipping = shipping;
                }
                return (defaultShipping);
            }
            else
            {
                return (shipping);
            }
        }


        /// <summary>
        /// Returns the shipping value converted to default currency
        /// </summary>
        /// <param name="cartObj">Shoppingcart (Order) object</param>
        /// <param name="siteName">Site name</param>
        public static double CalculateShipping(ShoppingCartInfo cartObj, string siteName)
        {
            SiteInfo site = SiteInfoProvider.GetSiteInfo(siteName);
            if (site == null)
            {
                throw new Exception("[ShippingInfoProvider.CalculateShipping]: Site name '" + siteName + "' not found.");
            }

            ShippingOptionInfo siObj = GetShippingOptionInfo(cartObj.ShoppingCartShippingOptionID);
            if (siObj != null)
            {
                return ApplyShippingFreeLimit(siObj.ShippingOptionCharge, cartObj.TotalItemsPriceDefaultCurrency, site.SiteStoreShippingFreeLimit);
            }
            return (0.0);
        }

        #endregion
    }
}
