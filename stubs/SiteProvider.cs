// Stand-in for the CMS framework (CMS.SiteProvider): sites, users, countries and states, read from
// the framework's tables. See README.
using System;
using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Site.
    /// </summary>
    public class SiteInfo
    {
        private DataClass mDataClass = null;

        internal SiteInfo(DataRow dr)
        {
            mDataClass = new DataClass("cms.site", dr);
        }

        /// <summary>Site ID.</summary>
        public int SiteID { get { return ValidationHelper.GetInteger(mDataClass.GetValue("SiteID"), 0); } }

        /// <summary>Site code name.</summary>
        public string SiteName { get { return ValidationHelper.GetString(mDataClass.GetValue("SiteName"), ""); } }

        /// <summary>Country of the site's taxes when a cart has none.</summary>
        public int SiteDefaultCountryID { get { return ValidationHelper.GetInteger(mDataClass.GetValue("SiteDefaultCountryID"), 0); } }

        /// <summary>Invoice template with its ##...## markers.</summary>
        public string SiteInvoiceTemplate { get { return ValidationHelper.GetString(mDataClass.GetValue("SiteInvoiceTemplate"), ""); } }

        /// <summary>True if invoices show the customer's organization ID.</summary>
        public bool SiteShowOrganizationID { get { return ValidationHelper.GetBoolean(mDataClass.GetValue("SiteShowOrganizationID"), false); } }

        /// <summary>True if invoices show the customer's tax registration ID.</summary>
        public bool SiteShowTaxRegistrationID { get { return ValidationHelper.GetBoolean(mDataClass.GetValue("SiteShowTaxRegistrationID"), false); } }

        /// <summary>Sender of the store's emails.</summary>
        public string SiteSendStoreEmailsFrom { get { return ValidationHelper.GetString(mDataClass.GetValue("SiteSendStoreEmailsFrom"), ""); } }

        /// <summary>Recipient of the order notifications.</summary>
        public string SiteSendOrderNotificationTo { get { return ValidationHelper.GetString(mDataClass.GetValue("SiteSendOrderNotificationTo"), ""); } }

        /// <summary>Order price from which shipping is free; -1 when there is no such limit.</summary>
        public double SiteStoreShippingFreeLimit { get { return ValidationHelper.GetDouble(mDataClass.GetValue("SiteStoreShippingFreeLimit"), -1); } }
    }


    /// <summary>
    /// Reads sites.
    /// </summary>
    public static class SiteInfoProvider
    {
        /// <summary>
        /// Returns the site with the given ID, or null.
        /// </summary>
        public static SiteInfo GetSiteInfo(int siteId)
        {
            DataRow dr = GeneralConnection.GetFirstRow("cms.site.select", "@ID", siteId);
            return (dr != null) ? new SiteInfo(dr) : null;
        }


        /// <summary>
        /// Returns the site with the given code name, or null.
        /// </summary>
        public static SiteInfo GetSiteInfo(string siteName)
        {
            DataRow dr = GeneralConnection.GetFirstRow("cms.site.selectbyname", "@SiteName", siteName);
            return (dr != null) ? new SiteInfo(dr) : null;
        }
    }


    /// <summary>
    /// User.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        private DataClass mDataClass = null;

        internal UserInfo(DataRow dr)
        {
            mDataClass = new DataClass("cms.user", dr);
        }

        /// <summary>User ID.</summary>
        public int UserID { get { return ValidationHelper.GetInteger(mDataClass.GetValue("UserID"), 0); } }

        /// <summary>
        /// Returns true for the public (anonymous) user.
        /// </summary>
        public bool IsPublic()
        {
            return String.Equals(ValidationHelper.GetString(mDataClass.GetValue("UserName"), ""), "public", StringComparison.OrdinalIgnoreCase);
        }
    }


    /// <summary>
    /// Reads users.
    /// </summary>
    public static class UserInfoProvider
    {
        /// <summary>
        /// Returns the user with the given ID, or null.
        /// </summary>
        public static UserInfo GetUserInfo(int userId)
        {
            DataRow dr = GeneralConnection.GetFirstRow("cms.user.select", "@ID", userId);
            return (dr != null) ? new UserInfo(dr) : null;
        }
    }


    /// <summary>
    /// Country.
    /// </summary>
    public class CountryInfo
    {
        private DataClass mDataClass = null;

        internal CountryInfo(DataRow dr)
        {
            mDataClass = new DataClass("cms.country", dr);
        }

        /// <summary>Display name.</summary>
        public string CountryDisplayName { get { return ValidationHelper.GetString(mDataClass.GetValue("CountryDisplayName"), ""); } }
    }


    /// <summary>
    /// Reads countries.
    /// </summary>
    public static class CountryInfoProvider
    {
        /// <summary>
        /// Returns the country with the given ID, or null.
        /// </summary>
        public static CountryInfo GetCountryInfo(int countryId)
        {
            DataRow dr = GeneralConnection.GetFirstRow("cms.country.select", "@ID", countryId);
            return (dr != null) ? new CountryInfo(dr) : null;
        }
    }


    /// <summary>
    /// State.
    /// </summary>
    public class StateInfo
    {
        private DataClass mDataClass = null;

        internal StateInfo(DataRow dr)
        {
            mDataClass = new DataClass("cms.state", dr);
        }

        /// <summary>Display name.</summary>
        public string StateDisplayName { get { return ValidationHelper.GetString(mDataClass.GetValue("StateDisplayName"), ""); } }
    }


    /// <summary>
    /// Reads states.
    /// </summary>
    public static class StateInfoProvider
    {
        /// <summary>
        /// Returns the state with the given ID, or null.
        /// </summary>
        public static StateInfo GetStateInfo(int stateId)
        {
            DataRow dr = GeneralConnection.GetFirstRow("cms.state.select", "@ID", stateId);
            return (dr != null) ? new StateInfo(dr) : null;
        }
    }
}
