// Stand-in for the CMS framework (CMS.DataEngine): a small data engine on SQLite that runs the
// named queries and saves the data classes of the parts that call it. See README.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

using Microsoft.Data.Sqlite;

namespace CMS.DataEngine
{
    /// <summary>
    /// Gives connections to the database.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// Returns a connection to the database that the CMS_DATABASE setting names.
        /// </summary>
        public static GeneralConnection GetConnection()
        {
            return new GeneralConnection();
        }
    }


    /// <summary>
    /// Connection to the SQLite database; runs the named queries of the query files.
    /// </summary>
    public class GeneralConnection
    {
        private static Dictionary<string, string> mQueries = null;


        /// <summary>
        /// Runs the named query with the given parameters (rows of name, value).
        /// </summary>
        public DataSet ExecuteQuery(string queryName, object[,] parameters)
        {
            return ExecuteQuery(queryName, parameters, null, null);
        }


        /// <summary>
        /// Runs the named query with the given WHERE condition.
        /// </summary>
        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where)
        {
            return ExecuteQuery(queryName, parameters, where, null);
        }


        /// <summary>
        /// Runs the named query; ##WHERE## in its text becomes the condition (1 = 1 when none is
        /// given) and ##ORDERBY## becomes ORDER BY with the given text (nothing when none is given).
        /// </summary>
        public DataSet ExecuteQuery(string queryName, object[,] parameters, string where, string orderBy)
        {
            string text;
            if (!Queries.TryGetValue(queryName, out text))
            {
                throw new Exception("[GeneralConnection.ExecuteQuery]: Query '" + queryName + "' not found.");
            }

            text = text.Replace("##WHERE##", String.IsNullOrEmpty(where) ? "1 = 1" : where);
            text = text.Replace("##ORDERBY##", String.IsNullOrEmpty(orderBy) ? "" : "ORDER BY " + orderBy);

            using (SqliteConnection cn = Open())
            {
                return Execute(cn, text, parameters);
            }
        }


        /// <summary>
        /// Query texts by name, read from the *.queries.sql files beside the assemblies; each
        /// query starts with a line "-- query: name".
        /// </summary>
        private static Dictionary<string, string> Queries
        {
            get
            {
                if (mQueries == null)
                {
                    Dictionary<string, string> queries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.queries.sql"))
                    {
                        string name = null;
                        foreach (string line in File.ReadAllLines(file))
                        {
                            if (line.StartsWith("-- query:"))
                            {
                                name = line.Substring(9).Trim();
                                queries[name] = "";
                            }
                            else if (name != null)
                            {
                                queries[name] += line + "\n";
                            }
                        }
                    }
                    mQueries = queries;
                }
                return mQueries;
            }
        }


        /// <summary>
        /// Opens the database; an empty one first gets the tables of the *.schema.sql files (the
        /// framework's own first) and the rows of the *.data.sql files beside the assemblies.
        /// </summary>
        internal static SqliteConnection Open()
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = Settings.Get("CMS_DATABASE", "CMS.sqlite");
            builder.ForeignKeys = true;
            builder.Pooling = false;

            SqliteConnection cn = new SqliteConnection(builder.ToString());
            cn.Open();

            if (Execute(cn, "SELECT name FROM sqlite_master WHERE type = 'table'", null).Tables[0].Rows.Count == 0)
            {
                List<string> scripts = new List<string>();
                scripts.Add(Path.Combine(AppContext.BaseDirectory, "CMS.schema.sql"));
                foreach (string pattern in new string[] { "*.schema.sql", "*.data.sql" })
                {
                    string[] files = Directory.GetFiles(AppContext.BaseDirectory, pattern);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        if (!scripts.Contains(file))
                        {
                            scripts.Add(file);
                        }
                    }
                }
                foreach (string script in scripts)
                {
                    Execute(cn, File.ReadAllText(script), null);
                }
            }

            return cn;
        }


        /// <summary>
        /// Runs the SQL text and returns the first result as the first table of a DataSet (an
        /// empty DataSet when the text returns nothing).
        /// </summary>
        internal static DataSet Execute(SqliteConnection cn, string sql, object[,] parameters)
        {
            using (SqliteCommand cmd = cn.CreateCommand())
            {
                cmd.CommandText = sql;
                if (parameters != null)
                {
                    for (int i = 0; i < parameters.GetLength(0); i++)
                    {
                        cmd.Parameters.AddWithValue(Convert.ToString(parameters[i, 0]), ToDbValue(parameters[i, 1]));
                    }
                }

                DataSet ds = new DataSet();
                ds.EnforceConstraints = false;
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if ((reader.FieldCount > 0) && (ds.Tables.Count == 0))
                        {
                            ds.Tables.Add(ReadTable(reader));
                        }
                    }
                    while (reader.NextResult());
                }
                return ds;
            }
        }


        /// <summary>
        /// Returns the row of the named query with one parameter, or null.
        /// </summary>
        internal static DataRow GetFirstRow(string queryName, string parameterName, object value)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = parameterName;
            parameters[0, 1] = value;

            DataSet ds = new GeneralConnection().ExecuteQuery(queryName, parameters);
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                return ds.Tables[0].Rows[0];
            }
            return null;
        }


        /// <summary>
        /// Stores a value so that the module's own SQL can compare it: a GUID as its text, a
        /// boolean as 1 or 0 and a date as sortable text.
        /// </summary>
        internal static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is Guid)
            {
                return value.ToString();
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return ((bool)value) ? 1 : 0;
            }
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            return value;
        }


        /// <summary>
        /// Reads the rows of the current result; each column takes the type of its values.
        /// </summary>
        private static DataTable ReadTable(SqliteDataReader reader)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }

            DataTable table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Type type = null;
                foreach (object[] row in rows)
                {
                    if (row[i] != DBNull.Value)
                    {
                        Type valueType = row[i].GetType();
                        if ((type != null) && (type != valueType))
                        {
                            bool numbers = ((type == typeof(long)) || (type == typeof(double))) && ((valueType == typeof(long)) || (valueType == typeof(double)));
                            valueType = numbers ? typeof(double) : typeof(string);
                        }
                        type = valueType;
                    }
                }

                string name = reader.GetName(i);
                while (table.Columns.Contains(name))
                {
                    name += "1";
                }
                table.Columns.Add(name, type ?? typeof(string));
            }

            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }
    }


    /// <summary>
    /// Container of one object's column values; saves them to the table of its class.
    /// </summary>
    [Serializable]
    public class DataClass
    {
        private string mClassName = null;
        private Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// Creates an empty object of the given class.
        /// </summary>
        public DataClass(string className)
        {
            mClassName = className;
        }


        /// <summary>
        /// Creates an object of the given class holding the values of the row.
        /// </summary>
        public DataClass(string className, DataRow dr)
            : this(className)
        {
            foreach (DataColumn column in dr.Table.Columns)
            {
                mValues[column.ColumnName] = (dr[column] == DBNull.Value) ? null : dr[column];
            }
        }


        /// <summary>
        /// Returns the value of the column, or null.
        /// </summary>
        public object GetValue(string columnName)
        {
            object value = null;
            mValues.TryGetValue(columnName, out value);
            return value;
        }


        /// <summary>
        /// Sets the value of the column.
        /// </summary>
        public void SetValue(string columnName, object value)
        {
            mValues[columnName] = value;
        }


        /// <summary>
        /// Inserts the object's values that its table has and takes the new ID.
        /// </summary>
        public void Insert()
        {
            using (SqliteConnection cn = GeneralConnection.Open())
            {
                string table;
                string[] keys;
                List<string> columns = GetColumns(cn, out table, out keys);
                string identity = (keys.Length == 1) ? keys[0] : null;
                if (identity != null)
                {
                    columns.Remove(identity);
                }

                List<object> values = new List<object>();
                string names = "";
                string sqlValues = "";
                foreach (string column in columns)
                {
                    names += ((values.Count > 0) ? ", " : "") + column;
                    sqlValues += ((values.Count > 0) ? ", " : "") + "@p" + values.Count;
                    values.Add(mValues[column]);
                }

                string sql = (values.Count > 0) ? "INSERT INTO " + table + " (" + names + ") VALUES (" + sqlValues + ")" : "INSERT INTO " + table + " DEFAULT VALUES";
                DataSet ds = GeneralConnection.Execute(cn, sql + "; SELECT last_insert_rowid();", GetParameters(values));
                if (identity != null)
                {
                    mValues[identity] = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                }
            }
        }


        /// <summary>
        /// Updates the row that the key columns of the class name with the object's values.
        /// </summary>
        public void Update()
        {
            using (SqliteConnection cn = GeneralConnection.Open())
            {
                string table;
                string[] keys;
                List<string> columns = GetColumns(cn, out table, out keys);

                List<object> values = new List<object>();
                string set = "";
                foreach (string column in columns)
                {
                    if (Array.IndexOf(keys, column) < 0)
                    {
                        set += ((values.Count > 0) ? ", " : "") + column + " = @p" + values.Count;
                        values.Add(mValues[column]);
                    }
                }

                if (values.Count > 0)
                {
                    GeneralConnection.Execute(cn, "UPDATE " + table + " SET " + set + GetKeyCondition(keys, values), GetParameters(values));
                }
            }
        }


        /// <summary>
        /// Deletes the row that the key columns of the class name.
        /// </summary>
        public void Delete()
        {
            using (SqliteConnection cn = GeneralConnection.Open())
            {
                string table;
                string[] keys;
                GetColumns(cn, out table, out keys);

                List<object> values = new List<object>();
                GeneralConnection.Execute(cn, "DELETE FROM " + table + GetKeyCondition(keys, values), GetParameters(values));
            }
        }


        /// <summary>
        /// Returns the columns of the class's table that the object holds, with the table's name
        /// and key columns from the class definitions (CMS_Class).
        /// </summary>
        private List<string> GetColumns(SqliteConnection cn, out string table, out string[] keys)
        {
            List<object> values = new List<object>();
            values.Add(mClassName);
            DataSet ds = GeneralConnection.Execute(cn, "SELECT ClassTableName, ClassKeyColumns FROM CMS_Class WHERE ClassName = @p0", GetParameters(values));
            if (ds.Tables[0].Rows.Count == 0)
            {
                throw new Exception("[DataClass.GetColumns]: Class '" + mClassName + "' not found.");
            }
            table = (string)ds.Tables[0].Rows[0]["ClassTableName"];
            keys = ((string)ds.Tables[0].Rows[0]["ClassKeyColumns"]).Split(',');

            values[0] = table;
            List<string> columns = new List<string>();
            foreach (DataRow dr in GeneralConnection.Execute(cn, "SELECT name FROM pragma_table_info(@p0)", GetParameters(values)).Tables[0].Rows)
            {
                if (mValues.ContainsKey((string)dr["name"]))
                {
                    columns.Add((string)dr["name"]);
                }
            }
            return columns;
        }


        /// <summary>
        /// Returns the WHERE condition on the key columns and adds their values.
        /// </summary>
        private string GetKeyCondition(string[] keys, List<object> values)
        {
            string where = "";
            foreach (string key in keys)
            {
                where += ((where == "") ? " WHERE " : " AND ") + key + " = @p" + values.Count;
                values.Add(GetValue(key));
            }
            return where;
        }


        private static object[,] GetParameters(List<object> values)
        {
            object[,] parameters = new object[values.Count, 3];
            for (int i = 0; i < values.Count; i++)
            {
                parameters[i, 0] = "@p" + i;
                parameters[i, 1] = values[i];
            }
            return parameters;
        }


        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // A formatter rebuilds the dictionary without its comparer
            mValues = new Dictionary<string, object>(mValues, StringComparer.OrdinalIgnoreCase);
        }
    }


    /// <summary>
    /// The settings, read from environment variables (README lists them).
    /// </summary>
    internal static class Settings
    {
        internal static string Get(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return String.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
