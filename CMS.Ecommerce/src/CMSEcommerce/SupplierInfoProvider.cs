/*
 * Reads, saves and deletes supplier records through named queries on a connection from
 * ConnectionHelper, lists them by enabled state and tells whether a supplier is still referenced.
 * Lookups build a parameter array, run a query and wrap the first returned row in a SupplierInfo.
 * Saving and deleting go through the object's DataClass, and deletion first loads the record by
 * ID.
 */
using System;
using System.Data;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;


namespace CMS.CMSEcommerce
{
  /// <summary>
  /// Contains methods for manipulation with SupplierInfo.
  /// </summary>
  public class SupplierInfoProvider
  {
    /// <summary>
    /// Returns the SupplierInfo structure for specified supplier.
    /// </summary>
    /// <param name="supplierId">Supplier ID</param>
    public static SupplierInfo GetSupplierInfo(int supplierId)
	  {
      // Get the data
      GeneralConnection cn = ConnectionHelper.GetConnection();
      SupplierInfo result = null;
      // Each row of the parameter array holds a parameter name in column 0 and its value in column
      // 1; column 2 is left unset here.
      object[,] parameters = new object[1, 3];

      parameters[0, 0] = "@Id";
      parameters[0, 1] = supplierId;

      DataSet ds = cn.ExecuteQuery("ecommerce.supplier.select", parameters);
      
      // Fill the structure
      if (!DataHelper.DataSourceIsEmpty(ds))
      {
        // Only the first row is used; with no rows the method returns null.
        result = new SupplierInfo(ds.Tables[0].Rows[0]);
      }

      return result;
	  }


    /// <summary>
    /// Returns the SupplierInfo structure for specified supplier.
    /// </summary>
    /// <param name="supplierName">Supplier name</param>
    public static SupplierInfo GetSupplierInfo(string supplierName)
    {
      // Get the data
      GeneralConnection cn = ConnectionHelper.GetConnection();
      SupplierInfo result = null;
      object[,] parameters = new object[1, 3];

      parameters[0, 0] = "@SupplierName";
      parameters[0, 1] = supplierName;

      DataSet ds = cn.ExecuteQuery("ecommerce.supplier.selectBySupplierName", parameters);
      
      // Fill the structure
      if (!DataHelper.DataSourceIsEmpty(ds))
      {
        // Same as the ID lookup: the first matching row is wrapped, or null is returned when none
        // is found.
        result = new SupplierInfo(ds.Tables[0].Rows[0]);
      }

      return result;
    }


    /// <summary>
    /// Sets (updates or inserts) specified supplier.
    /// </summary>
    /// <param name="supplier">Supplier to set</param>
	  public static void SetSupplierInfo(SupplierInfo supplier)
	  {
      if (supplier != null)
      {
        // Update existing supplier
        if (supplier.SupplierID > 0)
        { 
          supplier.DataClass.Update();       
        }
        // Insert new supplier
        else
        {          
          supplier.DataClass.Insert();                       
        }
        return;
      }

      // Only a null argument reaches this point, and it throws instead of being ignored.
      throw new Exception("[SupplierInfoProvider.SetSupplierInfo]: No SupplierInfo object set.");
	  }


    /// <summary>
    /// Deletes specified supplier.
    /// </summary>
    /// <param name="supplierId">Supplier ID</param>
	  public static void DeleteSupplierInfo(int supplierId)
	  {
		  SupplierInfo supplier =  SupplierInfoProvider.GetSupplierInfo(supplierId);     
		  // An unknown ID loads null, so nothing is deleted and no error is raised.
		  if (supplier!=null)
		  {
			  supplier.DataClass.Delete();
		  }
	  }


    /// <summary>
    /// Returns all suppliers.
    /// </summary>
    public static DataSet GetAllSuppliers(StatusEnum status)
    {
      // Get the data     
      GeneralConnection cn = ConnectionHelper.GetConnection(); 
      string where = null;

      // Any status other than Enabled or Disabled leaves where null, so every supplier is
      // returned; appending to null with += yields just the condition. Results are ordered by
      // SupplierDisplayName.
      switch (status)
      {
        case StatusEnum.Enabled:
         where += "SupplierEnabled = 1";
         break; 

        case StatusEnum.Disabled:
          where += "SupplierEnabled = 0";
          break;
      }
   
      return cn.ExecuteQuery("ecommerce.supplier.selectall", null, where, "SupplierDisplayName");              
    }


    /// <summary>
    /// Checks if the supplier depends on other objects.
    /// </summary>
    /// <param name="supplierId">Supplier ID</param>
    public static bool CheckDependencies(int supplierId)
    {
      bool result = false;

      GeneralConnection cn = ConnectionHelper.GetConnection();
      object[,] parameters = new object[1, 3];

      parameters[0, 0] = "@ID";
      parameters[0, 1] = supplierId;

      DataSet ds = cn.ExecuteQuery("ecommerce.supplier.CheckDependencies", parameters);

      // Any returned row counts as a dependency; an empty result means false.
      if (!DataHelper.DataSourceIsEmpty(ds))
      {
          result = true;
      }

      return result;
    }

  }
}
