-- Stand-in for the CMS framework: the framework's own named queries. Each query starts with a line
-- "-- query: name"; ##WHERE## and ##ORDERBY## take the caller's condition and order. See README.

-- query: cms.site.select
SELECT * FROM CMS_Site WHERE SiteID = @ID

-- query: cms.site.selectbyname
SELECT * FROM CMS_Site WHERE SiteName = @SiteName

-- query: cms.user.select
SELECT * FROM CMS_User WHERE UserID = @ID

-- query: cms.country.select
SELECT * FROM CMS_Country WHERE CountryID = @ID

-- query: cms.state.select
SELECT * FROM CMS_State WHERE StateID = @ID

-- query: cms.emailtemplate.select
-- The site's own template first, else the global one
SELECT CMS_EmailTemplate.* FROM CMS_EmailTemplate LEFT JOIN CMS_Site ON SiteID = EmailTemplateSiteID
WHERE EmailTemplateName = @TemplateName AND (EmailTemplateSiteID IS NULL OR SiteName = @SiteName)
ORDER BY EmailTemplateSiteID IS NULL
LIMIT 1

-- query: cms.eventlog.insert
INSERT INTO CMS_EventLog (EventName, Source, EventDescription, EventTime) VALUES (@EventName, @Source, @EventDescription, @EventTime)

-- query: cms.document.search
SELECT CMS_Document.*, SiteName FROM CMS_Document JOIN CMS_Site ON SiteID = DocumentSiteID
WHERE ##WHERE##
##ORDERBY##
