using System;
using System.Data;

using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// SKUInfoProvider management.
    /// </summary>
    public static class SKUInfoProvider
    {

        #region "SKUInfo management"


        /// <summary>
        /// Gets a SKUInfo for the specified sKUId. 
        /// </summary>
        /// <param name="sKUId">SKU ID</param>
        public static SKUInfo GetSKUInfo(int sKUId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            SKUInfo sku = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = sKUId;

            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                sku = new SKUInfo(ds.Tables[0].Rows[0]);
            }

            return sku;
        }


        /// <summary>
        /// Gets a SKUInfo for the specified sKUGuid. 
        /// </summary>
        /// <param name="sKUGuid">SKU GUID</param>
        public static SKUInfo GetSKUInfo(Guid sKUGuid)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            SKUInfo sku = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUGuid";
            parameters[0, 1] = sKUGuid;

            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.SelectBySKUGuid", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                sku = new SKUInfo(ds.Tables[0].Rows[0]);
            }

            return sku;
        }


        /// <summary>
        /// Updates a SKUInfo. If SKUInfo doesn't exist it creates a new one.
        /// </summary>
        /// <param name="sKU">SKU info</param>
        public static void SetSKUInfo(SKUInfo sKU)
        {
            if (sKU != null)
            {
                if (sKU.SKUID > 0)
                {
                    // Update the changes
                    sKU.DataClass.Update();
                }
                else
                {
                    if (sKU.SKUGUID == Guid.Empty)
                    {
                        // Create a new GUID
                        sKU.SKUGUID = Guid.NewGuid();
                    }
                    // Insert new SKU
                    sKU.DataClass.Insert();
                }
                return;
            }
            else
            {
                throw new Exception("[SKUInfoProvider.SetSKUInfo]: No SKUInfo object set.");
            }

        }

        /// <summary>
        /// Deletes a SKUInfo.
        /// </summary>
        /// <param name="sKUId">SKU id</param>
        public static void DeleteSKUInfo(int sKUId)
        {
            if (sKUId > 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@ID";
                parameters[0, 1] = sKUId;
                cn.ExecuteQuery("ecommerce.SKU.removedependences", parameters);

                SKUInfo sku = GetSKUInfo(sKUId);
                if (sku != null)
                {
                    sku.DataClass.Delete();
                }
            }
        }


        #endregion


        #region "Other methods"

        /// <summary>
        /// Returns true, if the SKU has any dependences.
        /// </summary>
        public static bool CheckDependencies(int sKUId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = sKUId;

            DataSet ds = cn.ExecuteQuery("ecommerce.SKU.CheckDependencies", parameters);
            return !DataHelper.DataSourceIsEmpty(ds);
        }


        /// <summary>
        /// Returns dataset of all SKUs (products, options...)
        /// </summary>
        public static DataSet GetSKUs()
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null);
        }


        /// <summary>
        /// Returns dataset of all SKUs (products, options...)
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by condition.</param>
        public static DataSet GetSKUs(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectall", null, where, orderBy);
        }
        

        /// <summary>
        /// Returns dataset of all SKUs (products, options...)
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by condition.</param>
        public static DataSet GetSKUList(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.SKU.selectlist", null, where, orderBy);
        }

        #endregion
    }
}
