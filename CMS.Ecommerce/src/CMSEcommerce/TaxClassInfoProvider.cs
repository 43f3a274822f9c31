using System;
using System.Data;
using System.Data.SqlClient;

using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class for handling TaxClassInfo management.
    /// </summary>
    public static class TaxClassInfoProvider
    {
        #region "TaxClass CRUD operations"

        /// <summary>
        /// Returns <see cref="TaxClassInfo" /> from database according to <paramref name="taxClassId" />.
        /// </summary>
        /// <param name="taxClassId">Tax class ID for identify <see cref="TaxClassInfo" /></param>
        public static TaxClassInfo GetTaxClassInfo(int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            TaxClassInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = taxClassId;

            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new TaxClassInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns <see cref="TaxClassInfo" /> from database according to <paramref name="taxClassName" />.
        /// </summary>
        /// <param name="taxClassName">Tax class name for identify <see cref="TaxClassInfo" /></param>
        public static TaxClassInfo GetTaxClassInfo(string taxClassName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            TaxClassInfo result = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@TaxClassName";
            parameters[0, 1] = taxClassName;
            
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.SelectByTaxClassName", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new TaxClassInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Saves <paramref name="taxClass" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="taxClass"><see cref="TaxClassInfo" /> to save.</param>
        public static void SetTaxClassInfo(TaxClassInfo taxClass)
        {
            if (taxClass != null)
            {
                if (taxClass.TaxClassID > 0)
                {
                    taxClass.DataClass.Update();
                }
                else
                {
                    taxClass.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[TaxClassInfoProvider.SetTaxClassInfo]: No TaxClassInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="TaxClassInfo" /> with given <paramref name="taxClassId" />.
        /// </summary>
        /// <param name="taxClassId">Tax class ID for identify <see cref="TaxClassInfo" /> which will be deleted.</param>
        public static void DeleteTaxClassInfo(int taxClassId)
        {
            if (taxClassId > 0)
            {
                // Get the connection
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@TaxClassID";
                parameters[0, 1] = taxClassId;
                
                // Remove dependences
                cn.ExecuteQuery("ecommerce.taxclass.removedependences", parameters);

                TaxClassInfo taxClassObj = TaxClassInfoProvider.GetTaxClassInfo(taxClassId);
                if (taxClassObj != null)
                {
                    taxClassObj.DataClass.Delete();
                }
            }
        }


        /// <summary>
        /// Returns all country-specific tax rates for defined tax class.
        /// </summary>
        /// <param name="taxClassId">Tax class ID for identify <see cref="TaxClassInfo" /></param>
        public static DataSet GetTaxClassCountries(int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@TaxClassID";
            parameters[0, 1] = taxClassId;
            
            return cn.ExecuteQuery("ecommerce.taxclass.selectTaxClassCountries", parameters);
        }

        #endregion
        

        #region "Country-specific tax rate CRUD operations"

        /// <summary>
        /// Returns <see cref="TaxClassCountryInfo" /> from database according to <paramref name="taxClassCountryId" /> and <paramref name="taxClassId" />.
        /// </summary>
        /// <param name="taxClassCountryId">Tax class country ID for identify <see cref="TaxClassCountryInfo" /></param>
        /// <param name="taxClassId">Tax class ID for identify <see cref="TaxClassCountryInfo" /></param>
        public static TaxClassCountryInfo GetTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            TaxClassCountryInfo result = null;

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@CountryID";
            parameters[0, 1] = taxClassCountryId;
            parameters[1, 0] = "@TaxClassID";
            parameters[1, 1] = taxClassId;

            DataSet ds = cn.ExecuteQuery("ecommerce.taxclasscountry.select", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new TaxClassCountryInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Saves <paramref name="taxClassCountry" /> to DB.
        /// If ID is 0 then new record is created, otherwise appropriate record is updated.
        /// </summary>
        /// <param name="taxClassCountry"><see cref="TaxClassCountryInfo" /> to save.</param>
        public static void SetTaxClassCountryInfo(TaxClassCountryInfo taxClassCountry)
        {
            if (taxClassCountry != null)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@CountryID";
                parameters[0, 1] = taxClassCountry.CountryID;
                parameters[1, 0] = "@TaxClassID";
                parameters[1, 1] = taxClassCountry.TaxClassID;

                DataSet ds = cn.ExecuteQuery("ecommerce.taxclasscountry.select", parameters);

                if (DataHelper.DataSourceIsEmpty(ds))
                {
                    taxClassCountry.DataClass.Insert();
                }
                else
                {
                    taxClassCountry.DataClass.Update();
                }
            }
            else
            {
                throw new Exception("[TaxClassCountryInfoProvider.SetTaxClassCountryInfo]: No TaxClassCountryInfo object set.");
            }
        }


        /// <summary>
        /// Deletes <see cref="TaxClassCountryInfo" /> with given <paramref name="taxClassCountryId" /> and <paramref name="taxClassId" />.
        /// </summary>
        /// <param name="taxClassCountryId">Tax class country ID for identify <see cref="TaxClassCountryInfo" /> which will be deleted.</param>
        /// <param name="taxClassId">Tax class ID for identify <see cref="TaxClassCountryInfo" /> which will be deleted.</param>
        public static void DeleteTaxClassCountryInfo(int taxClassCountryId, int taxClassId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@CountryID";
            parameters[0, 1] = taxClassCountryId;
            parameters[1, 0] = "@TaxClassID";
            parameters[1, 1] = taxClassId;
            
            cn.ExecuteQuery("ecommerce.taxclasscountry.delete", parameters);
        }

        #endregion


        #region "Add/remove tax classes to/from sku methods"

        /// <summary>
        /// Assigns a tax class to a SKU.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        /// <param name="skuId">SKU ID</param>
        public static void AddTaxClassToSKU(int taxClassId, int skuId)
        {
            if (!TaxClassInfoProvider.IsTaxClassAssignedToSKU(taxClassId, skuId))
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@SKUID";
                parameters[0, 1] = skuId;
                parameters[1, 0] = "@TaxClassID";
                parameters[1, 1] = taxClassId;
                
                cn.ExecuteQuery("ecommerce.taxclass.SetTaxClassProduct", parameters);
            }
        }


        /// <summary>
        /// Removes a tax class from a SKU.
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        /// <param name="skuId">SKU ID</param>
        public static void RemoveTaxClassFromSKU(int taxClassId, int skuId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;
            parameters[1, 0] = "@TaxClassID";
            parameters[1, 1] = taxClassId;

            cn.ExecuteQuery("ecommerce.taxclass.RemoveTaxClassProduct", parameters);
        }


        /// <summary>
        /// Returns true if tax class is assigned to SKU. 
        /// </summary>
        /// <param name="taxClassId">Tax class ID</param>
        /// <param name="skuId">SKU ID</param>
        public static bool IsTaxClassAssignedToSKU(int taxClassId, int skuId)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;
            parameters[1, 0] = "@TaxClassID";
            parameters[1, 1] = taxClassId;
            
            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.SelectTaxClassProductRelation", parameters);

            return !DataHelper.DataSourceIsEmpty(ds);
        }

        #endregion


        #region "Misc methods"

        /// <summary>
        /// Returns true if there are any object dependencies - Object is used by another objects.
        /// </summary>
        /// <param name="taxClassId">Tax class ID to check</param>
        public static bool CheckDependencies(int taxClassId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = taxClassId;

            DataSet ds = cn.ExecuteQuery("ecommerce.taxclass.CheckDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Returns all tax classes for skus specified for <paramref name="cartInfo" />.
        /// </summary>
        /// <param name="cartInfo"><see cref="ShoppingCartInfo" /> object with list of SKUs</param>
        public static DataSet GetTaxClassesForCart(ShoppingCartInfo cartInfo)
        {
            if (cartInfo.CartItems.Count == 0)
            {
                return null;
            }

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@CountryID";
            parameters[0, 1] = cartInfo.CountryID;

            string where = "COM_SKUTaxClasses.SKUID IN (";

            int count = 0;
            foreach (SKUInfo skuInfoTmp in cartInfo.CartItems)
            {
                if (count > 0)
                {
                    where += ", ";
                }
                where += skuInfoTmp.SKUID;
                count++;
            }

            where += ")";

            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.shoppingcart.selecttaxclasses", parameters, where);
        }


        /// <summary>
        /// Returns tax value.
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="taxValue">Tax rate</param>
        /// <param name="isFlat">Is flat tax</param>
        public static double GetTaxValue(double value, double taxValue, bool isFlat)
        {
            if (taxValue > 0)
            {
                double result = 0;
                if (isFlat)
                {
                    result = taxValue;
                }
                else
                {
                    result = value * taxValue / 100;
                }

                if (result < 0)
                {
                    result = 0;
                }

                return result;
            }

            return 0;
        }


        /// <summary>
        /// Returns all tax classes.
        /// </summary>
        public static DataSet GetTaxClasses()
        {
            return GetTaxClasses(null, null);
        }


        /// <summary>
        /// Returns all tax classes. 
        /// </summary>
        /// <param name="where">Query SQL where condition</param>
        /// <param name="orderBy">Query SQL order by condition</param>
        public static DataSet GetTaxClasses(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.taxclass.selectall", null, where, orderBy);
        }


        /// <summary>
        /// Returns all tax classes for selected sku.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        public static DataSet GetSKUTaxClasses(int skuId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            return cn.ExecuteQuery("ecommerce.taxclass.selectSKUTaxClasses", parameters, null, "taxclassname");
        }

        #endregion
    }
}
