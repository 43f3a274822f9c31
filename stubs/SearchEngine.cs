// Stand-in for the CMS framework (CMS.ISearchEngine, CMS.SearchProviderSQL): document search over
// the framework's documents table. The stand-in has no permission model, so
// filterResultsByReadPermission filters nothing. See README.
using System;
using System.Collections.Generic;
using System.Data;

using CMS.DataEngine;
using CMS.ISearchEngine;

namespace CMS.ISearchEngine
{
    /// <summary>
    /// Search mode.
    /// </summary>
    public enum SearchModeEnum
    {
        /// <summary>Documents with all the words.</summary>
        AllWords = 0,

        /// <summary>Documents with any of the words.</summary>
        AnyWord = 1,

        /// <summary>Documents with the exact phrase.</summary>
        ExactPhrase = 2
    }


    /// <summary>
    /// Provider that searches the documents.
    /// </summary>
    public interface ISearchProvider
    {
        /// <summary>
        /// Returns the documents that match.
        /// </summary>
        DataSet Search(string siteName, string searchNodePath, string cultureCode, string searchExpression, SearchModeEnum searchMode, bool searchChildNodes, string classNames, bool filterResultsByReadPermission, bool searchOnlyPublished, string whereCondition, string orderBy);
    }
}


namespace CMS.SearchProviderSQL
{
    /// <summary>
    /// SQL search provider.
    /// </summary>
    public class SearchProvider : ISearchProvider
    {
        /// <summary>
        /// Returns the site's documents at the path (and below it with searchChildNodes), in the
        /// culture, of the class names (separated by semicolons; none means all), published ones
        /// only when asked, whose name or content matches the expression in the search mode, with
        /// the caller's WHERE and ORDER BY text.
        /// </summary>
        public DataSet Search(string siteName, string searchNodePath, string cultureCode, string searchExpression, SearchModeEnum searchMode, bool searchChildNodes, string classNames, bool filterResultsByReadPermission, bool searchOnlyPublished, string whereCondition, string orderBy)
        {
            List<object> values = new List<object>();
            values.Add(siteName);
            string where = "";

            if (!String.IsNullOrEmpty(searchNodePath))
            {
                where += " AND (NodeAliasPath = " + Add(values, searchNodePath);
                if (searchChildNodes)
                {
                    where += " OR NodeAliasPath LIKE " + Add(values, Escape(searchNodePath.TrimEnd('/')) + "/%") + " ESCAPE '\\'";
                }
                where += ")";
            }
            if (!String.IsNullOrEmpty(cultureCode))
            {
                where += " AND DocumentCulture = " + Add(values, cultureCode) + " COLLATE NOCASE";
            }
            if (!String.IsNullOrEmpty(classNames))
            {
                string names = "";
                foreach (string className in classNames.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    names += ((names == "") ? "" : ", ") + Add(values, className.Trim());
                }
                where += " AND ClassName COLLATE NOCASE IN (" + names + ")";
            }
            if (searchOnlyPublished)
            {
                where += " AND DocumentPublished = 1";
            }

            string[] words = (searchMode == SearchModeEnum.ExactPhrase) ? new string[] { (searchExpression ?? "").Trim() } : (searchExpression ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string match = "";
            foreach (string word in words)
            {
                string value = Add(values, "%" + Escape(word) + "%");
                match += ((match == "") ? "" : ((searchMode == SearchModeEnum.AnyWord) ? " OR " : " AND ")) + "(DocumentName LIKE " + value + " ESCAPE '\\' OR DocumentContent LIKE " + value + " ESCAPE '\\')";
            }
            if (match != "")
            {
                where += " AND (" + match + ")";
            }
            if (!String.IsNullOrEmpty(whereCondition))
            {
                where += " AND (" + whereCondition + ")";
            }

            object[,] parameters = new object[values.Count, 3];
            for (int i = 0; i < values.Count; i++)
            {
                parameters[i, 0] = "@p" + i;
                parameters[i, 1] = values[i];
            }
            return ConnectionHelper.GetConnection().ExecuteQuery("cms.document.search", parameters, "SiteName = @p0" + where, orderBy);
        }


        private static string Add(List<object> values, object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }


        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }
    }
}
