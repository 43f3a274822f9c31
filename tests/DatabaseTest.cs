using System;
using System.Data;
using System.IO;

using CMS.DataEngine;
using Microsoft.Data.Sqlite;
using Xunit;

// The settings are environment variables of the process, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CMS.Tests
{
    /// <summary>
    /// Gives each test a fresh database file and inserts the CMS's own rows (sites, users,
    /// countries, states, documents), which the CMS and not the module makes.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        private readonly string mDatabase = Path.Combine(Path.GetTempPath(), "cms-test-" + Guid.NewGuid().ToString("N") + ".sqlite");


        protected DatabaseTest()
        {
            Environment.SetEnvironmentVariable("CMS_DATABASE", mDatabase);
        }


        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("CMS_DATABASE", null);
            File.Delete(mDatabase);
        }


        /// <summary>
        /// Inserts a row of the CMS class from pairs of column name and value; returns its ID.
        /// </summary>
        protected static int InsertCmsRow(string className, params object[] columnsAndValues)
        {
            DataClass row = new DataClass(className);
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row.SetValue((string)columnsAndValues[i], columnsAndValues[i + 1]);
            }
            row.Insert();
            return (int)row.GetValue(className.Substring(4) + "ID");
        }


        /// <summary>
        /// Runs SQL straight on the database, for the CMS's own data that no provider reads or
        /// writes; returns the rows it selects.
        /// </summary>
        protected DataTable ExecuteSql(string sql)
        {
            using (SqliteConnection cn = new SqliteConnection("Data Source=" + mDatabase + ";Pooling=False"))
            {
                cn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, cn))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    return table;
                }
            }
        }
    }
}
