-- Tables of the e-commerce module, created on the first use of an empty database, with the class
-- definitions that map the module's class names to them. The foreign keys are those whose rows
-- the providers remove before a delete.

CREATE TABLE COM_Department (
    DepartmentID INTEGER PRIMARY KEY,
    DepartmentName TEXT NOT NULL,
    DepartmentDisplayName TEXT NOT NULL
);

CREATE TABLE COM_UserDepartment (
    UserID INTEGER NOT NULL,
    DepartmentID INTEGER NOT NULL REFERENCES COM_Department (DepartmentID),
    PRIMARY KEY (UserID, DepartmentID)
);

CREATE TABLE COM_Manufacturer (
    ManufacturerID INTEGER PRIMARY KEY,
    ManufacturerDisplayName TEXT NOT NULL,
    ManufactureHomepage TEXT,
    ManufacturerEnabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_Supplier (
    SupplierID INTEGER PRIMARY KEY,
    SupplierDisplayName TEXT NOT NULL,
    SupplierPhone TEXT,
    SupplierEmail TEXT,
    SupplierFax TEXT,
    SupplierEnabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_InternalStatus (
    InternalStatusID INTEGER PRIMARY KEY,
    InternalStatusName TEXT NOT NULL,
    InternalStatusDisplayName TEXT NOT NULL,
    InternalStatusOrder INTEGER,
    InternalStatusEnabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_PublicStatus (
    PublicStatusID INTEGER PRIMARY KEY,
    PublicStatusName TEXT NOT NULL,
    PublicStatusDisplayName TEXT NOT NULL,
    PublicStatusEnabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_OrderStatus (
    StatusID INTEGER PRIMARY KEY,
    StatusName TEXT NOT NULL,
    StatusDisplayName TEXT NOT NULL,
    StatusOrder INTEGER,
    StatusEnabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_Currency (
    CurrencyID INTEGER PRIMARY KEY,
    CurrencyName TEXT NOT NULL,
    CurrencyCode TEXT NOT NULL,
    CurrencyFormatString TEXT NOT NULL,
    CurrencyRoundTo INTEGER NOT NULL DEFAULT 2,
    CurrencyIsMain INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_ExchangeTable (
    ExchangeTableID INTEGER PRIMARY KEY,
    ExchangeTableDisplayName TEXT NOT NULL,
    ExchangeTableValidFrom TEXT,
    ExchangeTableValidTo TEXT
);

CREATE TABLE COM_CurrencyExchangeRate (
    ExchagneRateID INTEGER PRIMARY KEY,
    ExchangeTableID INTEGER NOT NULL REFERENCES COM_ExchangeTable (ExchangeTableID),
    ExchangeRateToCurrencyID INTEGER NOT NULL REFERENCES COM_Currency (CurrencyID),
    ExchangeRateValue REAL NOT NULL
);

CREATE TABLE COM_TaxClass (
    TaxClassID INTEGER PRIMARY KEY,
    TaxClassName TEXT NOT NULL,
    TaxClassDisplayName TEXT NOT NULL
);

CREATE TABLE COM_TaxClassCountry (
    TaxClassID INTEGER NOT NULL REFERENCES COM_TaxClass (TaxClassID),
    CountryID INTEGER NOT NULL,
    TaxValue REAL NOT NULL DEFAULT 0,
    IsFlatValue INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (TaxClassID, CountryID)
);

CREATE TABLE COM_SKU (
    SKUID INTEGER PRIMARY KEY,
    SKUGUID TEXT,
    SKUNumber TEXT,
    SKUName TEXT NOT NULL,
    SKUDescription TEXT,
    SKUPrice REAL NOT NULL DEFAULT 0,
    SKUEnabled INTEGER NOT NULL DEFAULT 0,
    SKUDepartmentID INTEGER,
    SKUManufacturerID INTEGER,
    SKUInternalStatusID INTEGER,
    SKUPublicStatusID INTEGER,
    SKUSupplierID INTEGER,
    SKUAvailableInDays INTEGER,
    SKUImagePath TEXT,
    SKUWeight REAL,
    SKUHeight REAL,
    SKUWidth REAL,
    SKUDepth REAL
);

CREATE TABLE COM_SKUTaxClasses (
    SKUID INTEGER NOT NULL REFERENCES COM_SKU (SKUID),
    TaxClassID INTEGER NOT NULL REFERENCES COM_TaxClass (TaxClassID),
    PRIMARY KEY (SKUID, TaxClassID)
);

CREATE TABLE COM_DiscountCoupon (
    DiscountCouponID INTEGER PRIMARY KEY,
    DiscountCouponDisplayName TEXT NOT NULL,
    DiscountCouponCode TEXT NOT NULL,
    DiscountCouponValue REAL NOT NULL DEFAULT 0,
    DiscountCouponIsFlatValue INTEGER NOT NULL DEFAULT 0,
    DiscountCouponIsExcluded INTEGER NOT NULL DEFAULT 0,
    DiscountCouponValidFrom TEXT,
    DiscountCouponValidTo TEXT
);

CREATE TABLE COM_SKUDiscountCoupon (
    SKUID INTEGER NOT NULL REFERENCES COM_SKU (SKUID),
    DiscountCouponID INTEGER NOT NULL REFERENCES COM_DiscountCoupon (DiscountCouponID),
    PRIMARY KEY (SKUID, DiscountCouponID)
);

CREATE TABLE COM_ShippingOption (
    ShippingOptionID INTEGER PRIMARY KEY,
    ShippingOptionName TEXT NOT NULL,
    ShippingOptionDisplayName TEXT NOT NULL,
    ShippingOptionCharge REAL NOT NULL DEFAULT 0,
    ShippingOptionEnabled INTEGER NOT NULL DEFAULT 0,
    ShippingOptionSiteID INTEGER
);

CREATE TABLE COM_PaymentOption (
    PaymentOptionID INTEGER PRIMARY KEY,
    PaymentOptionName TEXT NOT NULL,
    PaymentOptionDisplayName TEXT NOT NULL,
    PaymentOptionEnabled INTEGER NOT NULL DEFAULT 0,
    PaymentOptionSiteID INTEGER,
    PaymentOptionPaymentGateUrl TEXT
);

CREATE TABLE COM_Customer (
    CustomerID INTEGER PRIMARY KEY,
    CustomerGUID TEXT,
    CustomerFirstName TEXT,
    CustomerLastName TEXT,
    CustomerEmail TEXT,
    CustomerPhone TEXT,
    CustomerFax TEXT,
    CustomerCompany TEXT,
    CustomerUserID INTEGER,
    CustomerPreferredCurrencyID INTEGER,
    CustomerPreferredShippingOptionID INTEGER,
    CustomerPrefferedPaymentOptionID INTEGER,
    CustomerCountryID INTEGER,
    CustomerStateID INTEGER,
    CustomerEnabled INTEGER NOT NULL DEFAULT 0,
    CustomerTaxRegistrationID TEXT,
    CustomerOrganizationID TEXT
);

CREATE TABLE COM_Address (
    AddressID INTEGER PRIMARY KEY,
    AddressName TEXT,
    AddressPersonalName TEXT,
    AddressLine1 TEXT,
    AddressLine2 TEXT,
    AddressCity TEXT,
    AddressZip TEXT,
    AddressPhone TEXT,
    AddressCustomerID INTEGER NOT NULL REFERENCES COM_Customer (CustomerID),
    AddressCountryID INTEGER,
    AddressStateID INTEGER,
    AddressEnabled INTEGER NOT NULL DEFAULT 1,
    AddressIsBilling INTEGER NOT NULL DEFAULT 0,
    AddressIsShipping INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_ShoppingCart (
    ShoppingCartID INTEGER PRIMARY KEY,
    ShoppingCartGUID TEXT NOT NULL,
    ShoppingCartUserID INTEGER,
    ShoppingCartSiteID INTEGER NOT NULL,
    ShoppingCartLastUpdate TEXT NOT NULL,
    ShoppingCartCurrencyID INTEGER,
    ShoppingCartPaymentOptionID INTEGER,
    ShoppingCartShippingOptionID INTEGER,
    ShoppingCartDiscountCouponID INTEGER,
    ShoppingCartBillingAddressID INTEGER,
    ShoppingCartShippingAddressID INTEGER,
    ShoppingCartCustomerID INTEGER,
    ShoppingCartNote TEXT
);

CREATE TABLE COM_ShoppingCartSKU (
    ShoppingCartID INTEGER NOT NULL REFERENCES COM_ShoppingCart (ShoppingCartID),
    SKUID INTEGER NOT NULL REFERENCES COM_SKU (SKUID),
    SKUUnits INTEGER NOT NULL,
    PRIMARY KEY (ShoppingCartID, SKUID)
);

CREATE TABLE COM_Order (
    OrderID INTEGER PRIMARY KEY,
    OrderSiteID INTEGER,
    OrderDate TEXT,
    OrderInvoiceNumber TEXT,
    OrderInvoice TEXT,
    OrderNote TEXT,
    OrderStatusID INTEGER,
    OrderCustomerID INTEGER,
    OrderCreatedByUserID INTEGER,
    OrderCurrencyID INTEGER,
    OrderPaymentOptionID INTEGER,
    OrderShippingOptionID INTEGER,
    OrderDiscountCouponID INTEGER,
    OrderBillingAddressID INTEGER,
    OrderShippingAddressID INTEGER,
    OrderTotalPrice REAL NOT NULL DEFAULT 0,
    OrderTotalTax REAL NOT NULL DEFAULT 0,
    OrderTotalShipping REAL NOT NULL DEFAULT 0
);

CREATE TABLE COM_OrderItem (
    OrderItemID INTEGER PRIMARY KEY,
    OrderItemOrderID INTEGER NOT NULL REFERENCES COM_Order (OrderID),
    OrderItemSKUID INTEGER NOT NULL,
    OrderItemSKUName TEXT,
    OrderItemUnitPrice REAL NOT NULL DEFAULT 0,
    OrderItemUnitCount INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE COM_OrderStatusUser (
    OrderStatusUserID INTEGER PRIMARY KEY,
    OrderID INTEGER NOT NULL REFERENCES COM_Order (OrderID),
    FromStatusID INTEGER,
    ToStatusID INTEGER NOT NULL,
    ChangedByUserID INTEGER,
    Date TEXT,
    Note TEXT
);

INSERT INTO CMS_Class (ClassName, ClassTableName, ClassKeyColumns) VALUES
    ('ecommerce.department', 'COM_Department', 'DepartmentID'),
    ('ecommerce.manufacturer', 'COM_Manufacturer', 'ManufacturerID'),
    ('ecommerce.supplier', 'COM_Supplier', 'SupplierID'),
    ('ecommerce.internalstatus', 'COM_InternalStatus', 'InternalStatusID'),
    ('ecommerce.publicstatus', 'COM_PublicStatus', 'PublicStatusID'),
    ('ecommerce.orderstatus', 'COM_OrderStatus', 'StatusID'),
    ('ecommerce.currency', 'COM_Currency', 'CurrencyID'),
    ('ecommerce.exchangetable', 'COM_ExchangeTable', 'ExchangeTableID'),
    ('ecommerce.exchangerate', 'COM_CurrencyExchangeRate', 'ExchagneRateID'),
    ('ecommerce.taxclass', 'COM_TaxClass', 'TaxClassID'),
    ('ecommerce.taxclasscountry', 'COM_TaxClassCountry', 'TaxClassID,CountryID'),
    ('ecommerce.sku', 'COM_SKU', 'SKUID'),
    ('ecommerce.discountcoupon', 'COM_DiscountCoupon', 'DiscountCouponID'),
    ('ecommerce.shippingoption', 'COM_ShippingOption', 'ShippingOptionID'),
    ('ecommerce.paymentoption', 'COM_PaymentOption', 'PaymentOptionID'),
    ('ecommerce.customer', 'COM_Customer', 'CustomerID'),
    ('ecommerce.address', 'COM_Address', 'AddressID'),
    ('ecommerce.shoppingcart', 'COM_ShoppingCart', 'ShoppingCartID'),
    ('ecommerce.order', 'COM_Order', 'OrderID'),
    ('ecommerce.orderitem', 'COM_OrderItem', 'OrderItemID'),
    ('ecommerce.orderstatususer', 'COM_OrderStatusUser', 'OrderStatusUserID');
