/*
 * Implements ISearchProvider by handing each Search call, with its arguments unchanged, to a newly
 * created CMS.SearchProviderSQL.SearchProvider and returning that provider's DataSet. A
 * GeneralConnection is kept behind a lazily filled property that callers may replace.
 */
using System.Data;

using CMS.ISearchEngine;
using CMS.DataEngine;
using CMS.SearchProviderSQL;

namespace CustomSearchProvider
{
    public class SearchProvider : ISearchProvider
    {
        /// <summary>
        /// Access to the SQL connection.
        /// </summary>
        private GeneralConnection mConnection = null;


        /// <summary>
        /// Access to the SQL connection.
        /// </summary>
        public virtual GeneralConnection Connection
        {
            get
            {
                // A null field gets a new GeneralConnection on the next read, whether it was never
                // set or was set to null through the setter, so the getter never returns null.
                if (mConnection == null)
                {
                    mConnection = new GeneralConnection();
                }
                return mConnection;
            }
            set
            {
                mConnection = value;
            }
        }


        public DataSet Search(string siteName, string searchNodePath, string cultureCode, string searchExpression, SearchModeEnum searchMode, bool searchChildNodes, string classNames, bool filterResultsByReadPermission, bool searchOnlyPublished, string whereCondition, string orderBy)
        {
            // A new SQL provider is made for each call, so this class keeps nothing between
            // searches.
            CMS.SearchProviderSQL.SearchProvider sp = new CMS.SearchProviderSQL.SearchProvider();
            return sp.Search(siteName, searchNodePath, cultureCode, searchExpression, searchMode, searchChildNodes, classNames, filterResultsByReadPermission, searchOnlyPublished, whereCondition, orderBy);
        }

    }
}
