-- Stand-in for the CMS framework: its own tables, created on the first use of an empty database,
-- before the tables of the parts. See README.

-- Class definitions: the table of each class name and its key columns (separated by commas); a
-- single key column is the table's identity.
CREATE TABLE CMS_Class (
    ClassName TEXT NOT NULL PRIMARY KEY COLLATE NOCASE,
    ClassTableName TEXT NOT NULL,
    ClassKeyColumns TEXT NOT NULL
);

CREATE TABLE CMS_Site (
    SiteID INTEGER PRIMARY KEY,
    SiteName TEXT NOT NULL UNIQUE COLLATE NOCASE,
    SiteDefaultCountryID INTEGER,
    SiteInvoiceTemplate TEXT,
    SiteShowOrganizationID INTEGER NOT NULL DEFAULT 0,
    SiteShowTaxRegistrationID INTEGER NOT NULL DEFAULT 0,
    SiteSendStoreEmailsFrom TEXT,
    SiteSendOrderNotificationTo TEXT,
    SiteStoreShippingFreeLimit REAL
);

CREATE TABLE CMS_User (
    UserID INTEGER PRIMARY KEY,
    UserName TEXT NOT NULL UNIQUE COLLATE NOCASE
);

CREATE TABLE CMS_Country (
    CountryID INTEGER PRIMARY KEY,
    CountryDisplayName TEXT NOT NULL
);

CREATE TABLE CMS_State (
    StateID INTEGER PRIMARY KEY,
    StateCountryID INTEGER REFERENCES CMS_Country (CountryID),
    StateDisplayName TEXT NOT NULL
);

CREATE TABLE CMS_EmailTemplate (
    EmailTemplateID INTEGER PRIMARY KEY,
    EmailTemplateName TEXT NOT NULL COLLATE NOCASE,
    EmailTemplateSiteID INTEGER REFERENCES CMS_Site (SiteID),
    EmailTemplateText TEXT
);

CREATE TABLE CMS_EventLog (
    EventID INTEGER PRIMARY KEY,
    EventName TEXT,
    Source TEXT,
    EventDescription TEXT,
    EventTime TEXT
);

CREATE TABLE CMS_Document (
    DocumentID INTEGER PRIMARY KEY,
    DocumentSiteID INTEGER NOT NULL REFERENCES CMS_Site (SiteID),
    NodeAliasPath TEXT NOT NULL,
    DocumentCulture TEXT NOT NULL,
    ClassName TEXT NOT NULL,
    DocumentName TEXT NOT NULL,
    DocumentContent TEXT,
    DocumentPublished INTEGER NOT NULL DEFAULT 1
);

INSERT INTO CMS_Class (ClassName, ClassTableName, ClassKeyColumns) VALUES
    ('cms.site', 'CMS_Site', 'SiteID'),
    ('cms.user', 'CMS_User', 'UserID'),
    ('cms.country', 'CMS_Country', 'CountryID'),
    ('cms.state', 'CMS_State', 'StateID'),
    ('cms.emailtemplate', 'CMS_EmailTemplate', 'EmailTemplateID'),
    ('cms.document', 'CMS_Document', 'DocumentID');
