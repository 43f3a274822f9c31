/*
 * Runs the search provider against six documents on two sites and in two cultures, inserted
 * straight as CMS rows for every test. The Search helper fixes the site "shop", the culture en-US
 * and the order by document name. Each expected array is therefore sorted and leaves out the Czech
 * document and the blog's. The cases cover the word modes, path and child nodes, class names, the
 * published flag, and a caller's condition and order.
 */
using System;
using System.Data;

using CMS.ISearchEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Document search through CustomSearchProvider, loaded by its type name as the CMS
    /// loads it.
    /// </summary>
    public class SearchTests : DatabaseTest
    {
        /// <summary>
        /// Field initializers run before the base constructor; throwOnError makes a missing type
        /// fail the test at construction.
        /// </summary>
        private readonly ISearchProvider mProvider = (ISearchProvider)Activator.CreateInstance(Type.GetType("CustomSearchProvider.SearchProvider, CustomSearchProvider", true));

        public SearchTests()
        {
            int siteId = InsertCmsRow("cms.site", "SiteName", "shop");
            int otherSite = InsertCmsRow("cms.site", "SiteName", "blog");
            AddDocument(siteId, "/News", "en-US", "CMS.MenuItem", "News", "The red hammer is back", true);
            AddDocument(siteId, "/News/Hammers", "en-US", "CMS.News", "Hammers", "A blue hammer and nails", true);
            AddDocument(siteId, "/News/Draft", "en-US", "CMS.News", "Draft", "A red hammer, 50% off", false);
            // /Newsletter starts with "/News" but is not under it, so the /News searches must
            // leave it out.
            AddDocument(siteId, "/Newsletter", "en-US", "CMS.News", "Letter", "Red hammer letter", true);
            AddDocument(siteId, "/News/Hammers", "cs-CZ", "CMS.News", "Kladiva", "red hammer", true);
            AddDocument(otherSite, "/News", "en-US", "CMS.News", "Blog news", "red hammer", true);
        }


        [Fact]
        public void Search_FindsTheMatchingDocumentsOfTheSiteAndCulture()
        {
            // Draft and News hold both words; Hammers has hammer but not red.
            Assert.Equal(new[] { "Draft", "News" }, Search("/News", "hammer red", SearchModeEnum.AllWords, true, null, false));
            Assert.Equal(new[] { "Draft", "Hammers", "News" }, Search("/News", "red blue", SearchModeEnum.AnyWord, true, null, false));
            // Only Draft and News contain the words red hammer side by side.
            Assert.Equal(new[] { "Draft", "News" }, Search("/News", "red hammer", SearchModeEnum.ExactPhrase, true, null, false));
            Assert.Equal(new[] { "Draft" }, Search("/", "50%", SearchModeEnum.AnyWord, true, null, false));
        }


        [Fact]
        public void Search_ByPathClassAndPublishedState()
        {
            Assert.Equal(new[] { "News" }, Search("/News", "hammer", SearchModeEnum.AnyWord, false, null, false));
            Assert.Equal(new[] { "Draft", "Hammers", "Letter", "News" }, Search("/", "hammer", SearchModeEnum.AnyWord, true, null, false));
            // The class list is split on semicolons and matched case-insensitively, so News, of
            // class CMS.MenuItem, drops out.
            Assert.Equal(new[] { "Draft", "Hammers", "Letter" }, Search("/", "hammer", SearchModeEnum.AnyWord, true, "cms.news; CMS.Other", false));
            // Only published documents are kept, which removes Draft.
            Assert.Equal(new[] { "Hammers", "News" }, Search("/News", "hammer", SearchModeEnum.AnyWord, true, null, true));
        }


        [Fact]
        public void Search_TakesTheCallersConditionAndOrder()
        {
            // The extra condition drops Draft and the descending order reverses the names.
            DataSet ds = mProvider.Search("shop", "/", "en-US", "hammer", SearchModeEnum.AnyWord, true, null, false, false, "DocumentName <> 'Draft'", "DocumentName DESC");

            Assert.Equal(new[] { "News", "Letter", "Hammers" }, CatalogueTests.Column(ds, "DocumentName"));
        }


        private string[] Search(string path, string expression, SearchModeEnum mode, bool childNodes, string classNames, bool onlyPublished)
        {
            DataSet ds = mProvider.Search("shop", path, "en-US", expression, mode, childNodes, classNames, false, onlyPublished, null, "DocumentName");
            return CatalogueTests.Column(ds, "DocumentName");
        }


        private static void AddDocument(int siteId, string path, string culture, string className, string name, string content, bool published)
        {
            InsertCmsRow("cms.document", "DocumentSiteID", siteId, "NodeAliasPath", path, "DocumentCulture", culture, "ClassName", className,
                "DocumentName", name, "DocumentContent", content, "DocumentPublished", published);
        }
    }
}
