/*
 * Loads, saves and deletes department records and manages which users belong to which department,
 * all through named queries run on a connection from ConnectionHelper. Each lookup builds a small
 * parameter array of name/value rows. When the returned DataSet is not empty, the lookup wraps the
 * first row in a DepartmentInfo. The membership methods first load the department and the user and
 * act only when both exist. Adding or removing first asks IsUserInDepartment, so an existing link
 * is not added again and a missing one is not removed. Saving chooses insert or update from the
 * ID, and deleting runs the dependency-removal query before the row itself is deleted.
 */
using System;
using System.Data;

using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// DepartmentInfoProvider management.
    /// </summary>
    public static class DepartmentInfoProvider
    {
        #region "DepartmentInfo object"


        /// <summary>
        /// Gets a DepartmentInfo for given departmentId.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public static DepartmentInfo GetDepartmentInfo(int departmentId)
        {
            // The class keeps no fields, so each call gets its own connection here and no state is
            // shared between methods.
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DepartmentInfo department = null;

            // Each parameter row holds the name in column 0 and the value in column 1, and column
            // 2 is left null. One row is enough for the single @Id filter.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = departmentId;

            DataSet ds = cn.ExecuteQuery("ecommerce.department.select", parameters);
            // Only the first row of the first table is used. An empty result returns null, which
            // the delete and membership methods treat as no such department.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                department = new DepartmentInfo(ds.Tables[0].Rows[0]);
            }

            return department;
        }


        /// <summary>
        /// Gets a DepartmentInfo for given departmentName.
        /// </summary>
        /// <param name="departmentName">Department Name</param>
        public static DepartmentInfo GetDepartmentInfo(string departmentName)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DepartmentInfo department = null;

            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@DepartmentName";
            parameters[0, 1] = departmentName;

            // This follows the same pattern as the ID lookup, filtered by @DepartmentName instead.
            // If several rows matched, only the first would become the result.
            DataSet ds = cn.ExecuteQuery("ecommerce.department.SelectByDepartmentName", parameters);

            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                department = new DepartmentInfo(ds.Tables[0].Rows[0]);
            }

            return department;
        }

        /// <summary>
        /// Updates information for a specific department.
        /// If department doesn't exist it creates a new one
        /// </summary>
        /// <param name="department">Department</param>
        public static void SetDepartmentInfo(DepartmentInfo department)
        {
            // A null department throws, unlike the delete and membership methods, which silently
            // skip missing records.
            if (department != null)
            {
                // An ID of 0 or below means the object has not been saved yet, so it is inserted.
                // For example, a new DepartmentInfo with ID 0 goes to Insert, and one loaded with
                // ID 12 goes to Update.
                if (department.DepartmentID > 0)
                {
                    // Update the changes
                    department.DataClass.Update();
                }
                else
                {
                    // Insert new department
                    department.DataClass.Insert();
                }
                return;
            }
            else
            {
                throw new Exception("[DepartmentInfoProvider.SetDepartmentInfo]: No DepartmentInfo object set.");
            }
        }


        /// <summary>
        /// Deletes the information about the specific DepartmentInfo.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        public static void DeleteDepartmentInfo(int departmentId)
        {
            // Loading first means that deleting an ID that does not exist runs no query at all.
            DepartmentInfo department = GetDepartmentInfo(departmentId);

            if (department != null)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@Id";
                parameters[0, 1] = departmentId;
                // The dependency-removal query runs while the department row still exists.
                // DataClass.Delete only follows after it.
                cn.ExecuteQuery("ecommerce.department.RemoveDependencies", parameters);

                department.DataClass.Delete();
            }
        }

        #endregion


        #region "Users in Department management"


        /// <summary>
        /// Adds a user to a department.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID.</param>
        public static void AddUserToDepartment(int departmentId, int userId)
        {
            // Both records are loaded so that an unknown department or user turns the call into a
            // silent no-op.
            DepartmentInfo department = GetDepartmentInfo(departmentId);
            UserInfo user = UserInfoProvider.GetUserInfo(userId);

            if ((department != null) && (user != null))
            {
                // Skipping when the link already exists keeps a user from being added twice to the
                // same department. IsUserInDepartment loads the department and user again on its
                // own.
                if (IsUserInDepartment(departmentId, userId) == false)
                {
                    GeneralConnection cn = ConnectionHelper.GetConnection();
                    // The two IDs passed to the query are taken from the loaded objects, not from
                    // the arguments.
                    object[,] parameters = new object[2, 3];
                    parameters[0, 0] = "@UserID";
                    parameters[0, 1] = user.UserID;
                    parameters[1, 0] = "@DepartmentID";
                    parameters[1, 1] = department.DepartmentID;
                    cn.ExecuteQuery("ecommerce.department.addusertodepartment", parameters);
                }
            }
        }


        /// <summary>
        /// Remove user from department.
        /// </summary>
        /// <param name="departmentId">Department ID.</param>
        /// <param name="userId">User ID</param>
        public static void RemoveUserFromDepartment(int departmentId, int userId)
        {
            DepartmentInfo department = GetDepartmentInfo(departmentId);
            UserInfo user = UserInfoProvider.GetUserInfo(userId);

            if ((department != null) && (user != null))
            {
                // Removal runs only when the link exists, so removing a user who is not a member
                // does nothing.
                if (IsUserInDepartment(departmentId, userId) == true)
                {
                    GeneralConnection cn = ConnectionHelper.GetConnection();
                    object[,] parameters = new object[2, 3];
                    parameters[0, 0] = "@UserID";
                    parameters[0, 1] = user.UserID;
                    parameters[1, 0] = "@DepartmentID";
                    parameters[1, 1] = department.DepartmentID;
                    cn.ExecuteQuery("ecommerce.department.removeuserfromdepartment", parameters);
                }
            }
        }


        /// <summary>
        /// Determinines whether user with given ID belongs to department with given ID.
        /// </summary>
        /// <param name="departmentId">Department ID</param>
        /// <param name="userId">User ID</param>
        public static bool IsUserInDepartment(int departmentId, int userId)
        {
            DepartmentInfo department = GetDepartmentInfo(departmentId);
            UserInfo user = UserInfoProvider.GetUserInfo(userId);

            // When either record is missing, the method returns false without running the
            // membership query, so an unknown ID never counts as a member.
            if ((department != null) && (user != null))
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();
                object[,] parameters = new object[2, 3];
                parameters[0, 0] = "@UserID";
                parameters[0, 1] = user.UserID;
                parameters[1, 0] = "@DepartmentID";
                parameters[1, 1] = department.DepartmentID;
                DataSet ds = cn.ExecuteQuery("ecommerce.department.selectuserdepartment", parameters);

                // Any returned row counts as membership. A null result, no tables or zero rows all
                // give false.
                if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns dataset of all departments for specified user.
        /// </summary>
        /// <param name="userId">User ID</param>
        public static DataSet GetUserDepartments(int userId)
        {
            // Unlike the other user methods, this one does not check that the user exists. The ID
            // goes straight to the query, with no where condition, and results are ordered by
            // DepartmentDisplayName.
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = userId;

            GeneralConnection cn = ConnectionHelper.GetConnection();
            return cn.ExecuteQuery("ecommerce.department.selectuserdepartments", parameters, null, "DepartmentDisplayName");
        }
        #endregion



        #region "Other methods"


        /// <summary>
        /// Gets dataset (All departments).
        /// </summary>
        public static DataSet GetDepartments()
        {
            // Passing null for both leaves the query unfiltered and in its default order.
            return GetDepartments(null, null);
        }


        /// <summary>
        /// Returns dataset of all departments.
        /// </summary>
        /// <param name="where">Where condition.</param>
        /// <param name="orderBy">Order by condition.</param>
        public static DataSet GetDepartments(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();
            // The where and orderBy strings are passed to ExecuteQuery as given, with no
            // parameters.
            return cn.ExecuteQuery("ecommerce.department.selectall", null, where, orderBy);
        }

        /// <summary>
        /// Returns true, if the department has any dependences.
        /// </summary>
        /// <param name="departmentId">Department id</param>
        public static bool CheckDependencies(int departmentId)
        {
            bool result = false;
            GeneralConnection cn = ConnectionHelper.GetConnection();
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = departmentId;

            DataSet ds = cn.ExecuteQuery("ecommerce.department.CheckDependencies", parameters);
            // Any returned data means dependencies exist. An empty result leaves the initial
            // false.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = true;
            }

            return result;
        }

        #endregion
    }
}
