// Stand-in for the CMS framework (CMS.GlobalHelper): conversions, data, HTML, string and URL
// helpers that the parts call. See README.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Converts values from the database and the callers, falling back to the default.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// Returns the value as an integer, or the default.
        /// </summary>
        public static int GetInteger(object value, int defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return Int32.Parse(s, CultureInfo.InvariantCulture); }, delegate(object o) { return Convert.ToInt32(o, CultureInfo.InvariantCulture); });
        }


        /// <summary>
        /// Returns the value as a string, or the default.
        /// </summary>
        public static string GetString(object value, string defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return s; }, delegate(object o) { return Convert.ToString(o, CultureInfo.InvariantCulture); });
        }


        /// <summary>
        /// Returns the value as a boolean (also from 1 and 0), or the default.
        /// </summary>
        public static bool GetBoolean(object value, bool defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return (s == "1") || ((s != "0") && Boolean.Parse(s)); }, delegate(object o) { return Convert.ToBoolean(o, CultureInfo.InvariantCulture); });
        }


        /// <summary>
        /// Returns the value as a double, or the default.
        /// </summary>
        public static double GetDouble(object value, double defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return Double.Parse(s, CultureInfo.InvariantCulture); }, delegate(object o) { return Convert.ToDouble(o, CultureInfo.InvariantCulture); });
        }


        /// <summary>
        /// Returns the value as a GUID, or the default.
        /// </summary>
        public static Guid GetGuid(object value, Guid defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return Guid.Parse(s); }, delegate(object o) { return Guid.Parse(Convert.ToString(o, CultureInfo.InvariantCulture)); });
        }


        /// <summary>
        /// Returns the value as a date and time, or the default.
        /// </summary>
        public static DateTime GetDateTime(object value, DateTime defaultValue)
        {
            return Get(value, defaultValue, delegate(string s) { return DateTime.Parse(s, CultureInfo.InvariantCulture); }, delegate(object o) { return Convert.ToDateTime(o, CultureInfo.InvariantCulture); });
        }


        private static T Get<T>(object value, T defaultValue, Func<string, T> parse, Func<object, T> convert)
        {
            if ((value == null) || (value == DBNull.Value))
            {
                return defaultValue;
            }
            if (value is T)
            {
                return (T)value;
            }

            try
            {
                string text = value as string;
                return (text != null) ? parse(text.Trim()) : convert(value);
            }
            catch (Exception ex) when ((ex is FormatException) || (ex is InvalidCastException) || (ex is OverflowException))
            {
                return defaultValue;
            }
        }
    }


    /// <summary>
    /// Helpers for data sets and rows.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Date and time that stands for no date.
        /// </summary>
        public static readonly DateTime DATETIME_NOT_SELECTED = DateTime.MinValue;


        /// <summary>
        /// Returns true if the data set has no rows in its first table.
        /// </summary>
        public static bool DataSourceIsEmpty(DataSet ds)
        {
            return (ds == null) || (ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0);
        }


        /// <summary>
        /// Returns the value of the column, or null when the row has no such column.
        /// </summary>
        public static object GetDataRowValue(DataRow dr, string columnName)
        {
            return dr.Table.Columns.Contains(columnName) ? dr[columnName] : null;
        }


        /// <summary>
        /// Sets the value of the column when the row has it.
        /// </summary>
        public static void SetDataRowValue(DataRow dr, string columnName, object value)
        {
            if (dr.Table.Columns.Contains(columnName))
            {
                dr[columnName] = value ?? DBNull.Value;
            }
        }
    }


    /// <summary>
    /// HTML helpers.
    /// </summary>
    public static class HTMLHelper
    {
        /// <summary>
        /// Encodes the text for HTML.
        /// </summary>
        public static string HTMLEncode(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }


    /// <summary>
    /// Localized strings, from the *.strings files (lines of key=value) beside the assemblies.
    /// </summary>
    public static class ResHelper
    {
        private static Dictionary<string, string> mStrings = null;


        /// <summary>
        /// Returns the string of the key, or the key itself when there is none.
        /// </summary>
        public static string GetString(string key)
        {
            if (mStrings == null)
            {
                Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.strings"))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int index = line.IndexOf('=');
                        if ((index > 0) && !line.StartsWith("#"))
                        {
                            strings[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                        }
                    }
                }
                mStrings = strings;
            }

            string value;
            return mStrings.TryGetValue(key, out value) ? value : key;
        }


        /// <summary>
        /// Replaces each {$key$} in the text with the string of the key.
        /// </summary>
        public static string LocalizeString(string text)
        {
            return Regex.Replace(text ?? "", @"\{\$(.+?)\$\}", delegate(Match m) { return GetString(m.Groups[1].Value); });
        }
    }


    /// <summary>
    /// URL helpers.
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// Returns the absolute URL of an application path (~/...), from the CMS_APPLICATION_URL
        /// setting.
        /// </summary>
        public static string GetAbsoluteUrlWithPort(string url)
        {
            if ((url != null) && url.StartsWith("~"))
            {
                return CMS.DataEngine.Settings.Get("CMS_APPLICATION_URL", "http://localhost").TrimEnd('/') + url.Substring(1);
            }
            return url;
        }
    }
}
