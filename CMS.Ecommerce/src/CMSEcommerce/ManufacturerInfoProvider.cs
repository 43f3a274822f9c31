/*
 * Reads, saves and deletes manufacturer records through named queries, lists them by enabled state
 * and reports whether a manufacturer is still referenced. Lookups fill a parameter array, run a
 * query on a ConnectionHelper connection and wrap the first row in a ManufacturerInfo, while saves
 * and deletes go through the object's DataClass. GetAll and CheckDependencies run the same
 * dependency query with the same parameter and return the same answer.
 */
using System;
using CMS.Ecommerce;
using System.Data;
using CMS.DataEngine;
using CMS.GlobalHelper;


namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Contains methods for manipulation with ManufacturerInfo.
    /// </summary>
    public static class ManufacturerInfoProvider
    {
        /// <summary>
        /// Returns the ManufacturerInfo structure for specified manufacturer.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>
        public static ManufacturerInfo GetManufacturerInfo(int manufacturerId)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ManufacturerInfo result = null;
            // Column 0 of each parameter row holds the name and column 1 the value; column 2 stays
            // unset.
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@Id";
            parameters[0, 1] = manufacturerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.select", parameters);

            // Fill the structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Only the first row is wrapped; no rows yields null.
                result = new ManufacturerInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }

        /// <summary>
        /// Returns the ManufacturerInfo structure for specified manufacturer.
        /// </summary>
        /// <param name="manufacturerName">Manufacturer name</param>
        public static ManufacturerInfo GetManufacturerInfo(string manufacturerName)
        {
            // Get the data
            GeneralConnection cn = ConnectionHelper.GetConnection();
            ManufacturerInfo result = null;
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ManufacturerName";
            parameters[0, 1] = manufacturerName;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.SelectByManufacturerName", parameters);

            // Fill the structure
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // Returns the first manufacturer matching the name, or null when the query returns
                // nothing.
                result = new ManufacturerInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified manufacturer.
        /// </summary>
        /// <param name="manufacturer">Manufacturer to set</param>
        public static void SetManufacturerInfo(ManufacturerInfo manufacturer)
        {
            if (manufacturer != null)
            {
                // Update existing manufacturer
                if (manufacturer.ManufacturerID > 0)
                {
                    manufacturer.DataClass.Update();
                }
                // Insert new manufacturer
                else
                {
                    manufacturer.DataClass.Insert();
                }
                return;
            }

            // Only a null argument reaches this throw.
            throw new Exception("[ManufacturerInfoProvider.SetManufacturerInfo]: No ManufacturerInfo object set.");
        }


        /// <summary>
        /// Deletes specified manufacturer.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>
        public static void DeleteManufacturerInfo(int manufacturerId)
        {
            ManufacturerInfo manufacturer = ManufacturerInfoProvider.GetManufacturerInfo(manufacturerId);
            // Unknown IDs load null and are skipped without error.
            if (manufacturer != null)
            {
                manufacturer.DataClass.Delete();
            }
        }

        
        /// <summary>
        /// Checks if the manufacturer depends on other objects.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>
        public static bool CheckDependencies(int manufacturerId)
        {
            bool result = false;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ID";
            parameters[0, 1] = manufacturerId;

            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.checkDependencies", parameters);

            // Any row returned means true; an empty result means false.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }

        
        /// <summary>
        /// Checks if the manufacturer depends on other objects.
        /// </summary>
        /// <param name="manufacturerId">Manufacturer ID</param>
        public static bool GetAll(int manufacturerId)
        {
            // Despite its name, this returns true when the dependency query for this ID returns
            // any row, exactly like CheckDependencies.
            bool result = false;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];

            parameters[0, 0] = "@ID";
            parameters[0, 1] = manufacturerId;

            // Uses the dependency query rather than a list query, and hands the caller only a
            // bool, never the rows.
            DataSet ds = cn.ExecuteQuery("ecommerce.manufacturer.checkDependencies", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }

        
        /// <summary>
        /// Returns all manufacturers.
        /// </summary>
        public static DataSet GetAllManufacturers(StatusEnum status)
        {
            // Get the data     
            GeneralConnection cn = ConnectionHelper.GetConnection();
            string where = null;

            // Statuses other than Enabled and Disabled leave where null, so the query is
            // unfiltered; appending to null with += yields just the condition string. Results are
            // sorted by ManufacturerDisplayName.
            switch (status)
            {
                case StatusEnum.Enabled:
                    where += "ManufacturerEnabled = 1";
                    break;

                case StatusEnum.Disabled:
                    where += "ManufacturerEnabled = 0";
                    break;
            }

            return cn.ExecuteQuery("ecommerce.manufacturer.selectall", null, where, "ManufacturerDisplayName");
        }

    }
}
