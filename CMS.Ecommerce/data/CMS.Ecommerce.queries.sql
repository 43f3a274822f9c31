-- Named queries of the e-commerce module. Each query starts with a line "-- query: name" (names
-- match in any case); ##WHERE## takes the caller's condition (1 = 1 when none) and ##ORDERBY## the
-- caller's ORDER BY text.


-- Manufacturers

-- query: ecommerce.manufacturer.select
SELECT * FROM COM_Manufacturer WHERE ManufacturerID = @Id

-- query: ecommerce.manufacturer.SelectByManufacturerName
SELECT * FROM COM_Manufacturer WHERE ManufacturerDisplayName = @ManufacturerName

-- query: ecommerce.manufacturer.selectall
SELECT * FROM COM_Manufacturer WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.manufacturer.checkDependencies
SELECT SKUID FROM COM_SKU WHERE SKUManufacturerID = @ID LIMIT 1


-- Products (SKUs)

-- query: ecommerce.SKU.select
SELECT * FROM COM_SKU WHERE SKUID = @Id

-- query: ecommerce.SKU.SelectBySKUGuid
SELECT * FROM COM_SKU WHERE SKUGUID = @SKUGuid

-- query: ecommerce.SKU.selectall
SELECT * FROM COM_SKU WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.SKU.selectlist
SELECT COM_SKU.*, DepartmentDisplayName, ManufacturerDisplayName, SupplierDisplayName, InternalStatusDisplayName, PublicStatusDisplayName
FROM COM_SKU
LEFT JOIN COM_Department ON DepartmentID = SKUDepartmentID
LEFT JOIN COM_Manufacturer ON ManufacturerID = SKUManufacturerID
LEFT JOIN COM_Supplier ON SupplierID = SKUSupplierID
LEFT JOIN COM_InternalStatus ON InternalStatusID = SKUInternalStatusID
LEFT JOIN COM_PublicStatus ON PublicStatusID = SKUPublicStatusID
WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.SKU.CheckDependencies
SELECT OrderItemID AS ID FROM COM_OrderItem WHERE OrderItemSKUID = @ID
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCartSKU WHERE SKUID = @ID
LIMIT 1

-- query: ecommerce.SKU.removedependences
DELETE FROM COM_SKUTaxClasses WHERE SKUID = @ID;
DELETE FROM COM_SKUDiscountCoupon WHERE SKUID = @ID;
DELETE FROM COM_ShoppingCartSKU WHERE SKUID = @ID;


-- Departments and their users

-- query: ecommerce.department.select
SELECT * FROM COM_Department WHERE DepartmentID = @Id

-- query: ecommerce.department.SelectByDepartmentName
SELECT * FROM COM_Department WHERE DepartmentName = @DepartmentName

-- query: ecommerce.department.selectall
SELECT * FROM COM_Department WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.department.CheckDependencies
SELECT SKUID FROM COM_SKU WHERE SKUDepartmentID = @ID LIMIT 1

-- query: ecommerce.department.RemoveDependencies
DELETE FROM COM_UserDepartment WHERE DepartmentID = @Id

-- query: ecommerce.department.addusertodepartment
INSERT INTO COM_UserDepartment (UserID, DepartmentID) VALUES (@UserID, @DepartmentID)

-- query: ecommerce.department.removeuserfromdepartment
DELETE FROM COM_UserDepartment WHERE UserID = @UserID AND DepartmentID = @DepartmentID

-- query: ecommerce.department.selectuserdepartment
SELECT * FROM COM_UserDepartment WHERE UserID = @UserID AND DepartmentID = @DepartmentID

-- query: ecommerce.department.selectuserdepartments
SELECT COM_Department.* FROM COM_Department JOIN COM_UserDepartment ON COM_UserDepartment.DepartmentID = COM_Department.DepartmentID
WHERE UserID = @Id AND (##WHERE##) ##ORDERBY##


-- Suppliers

-- query: ecommerce.supplier.select
SELECT * FROM COM_Supplier WHERE SupplierID = @Id

-- query: ecommerce.supplier.selectBySupplierName
SELECT * FROM COM_Supplier WHERE SupplierDisplayName = @SupplierName

-- query: ecommerce.supplier.selectall
SELECT * FROM COM_Supplier WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.supplier.CheckDependencies
SELECT SKUID FROM COM_SKU WHERE SKUSupplierID = @ID LIMIT 1


-- Internal statuses

-- query: ecommerce.internalstatus.select
SELECT * FROM COM_InternalStatus WHERE InternalStatusID = @Id

-- query: ecommerce.internalstatus.SelectByInternalStatusName
SELECT * FROM COM_InternalStatus WHERE InternalStatusName = @InternalStatusName

-- query: ecommerce.internalstatus.selectall
SELECT * FROM COM_InternalStatus WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.internalstatus.CheckDependencies
SELECT SKUID FROM COM_SKU WHERE SKUInternalStatusID = @ID LIMIT 1


-- Public statuses

-- query: ecommerce.publicstatus.select
SELECT * FROM COM_PublicStatus WHERE PublicStatusID = @Id

-- query: ecommerce.publicstatus.SelectByPublicStatusName
SELECT * FROM COM_PublicStatus WHERE PublicStatusName = @PublicStatusName

-- query: ecommerce.publicstatus.selectall
SELECT * FROM COM_PublicStatus WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.publicstatus.CheckDependencies
SELECT SKUID FROM COM_SKU WHERE SKUPublicStatusID = @ID LIMIT 1


-- Order statuses

-- query: ecommerce.orderstatus.select
SELECT * FROM COM_OrderStatus WHERE StatusID = @Id

-- query: ecommerce.orderstatus.selectall
SELECT * FROM COM_OrderStatus WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.orderstatus.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderStatusID = @ID
UNION ALL SELECT OrderStatusUserID FROM COM_OrderStatusUser WHERE FromStatusID = @ID OR ToStatusID = @ID
LIMIT 1

-- query: ecommerce.orderstatus.InitStatusOrders
-- Numbers the statuses 1, 2, 3... in their present order
UPDATE COM_OrderStatus SET StatusOrder = Numbered.RowNumber
FROM (SELECT StatusID AS NumberedID, ROW_NUMBER() OVER (ORDER BY StatusOrder, StatusID) AS RowNumber FROM COM_OrderStatus) AS Numbered
WHERE Numbered.NumberedID = COM_OrderStatus.StatusID

-- query: ecommerce.orderstatus.MoveStatusUp
-- Swaps the status with the one above it; the first stays first
UPDATE COM_OrderStatus SET StatusOrder = StatusOrder - 1 WHERE StatusID = @StatusID AND StatusOrder > 1;
UPDATE COM_OrderStatus SET StatusOrder = StatusOrder + 1
WHERE StatusID <> @StatusID AND StatusOrder = (SELECT StatusOrder FROM COM_OrderStatus WHERE StatusID = @StatusID);

-- query: ecommerce.orderstatus.MoveStatusDown
-- Swaps the status with the one below it; the last stays last
UPDATE COM_OrderStatus SET StatusOrder = StatusOrder + 1
WHERE StatusID = @StatusID AND StatusOrder < (SELECT MAX(StatusOrder) FROM COM_OrderStatus);
UPDATE COM_OrderStatus SET StatusOrder = StatusOrder - 1
WHERE StatusID <> @StatusID AND StatusOrder = (SELECT StatusOrder FROM COM_OrderStatus WHERE StatusID = @StatusID);

-- query: ecommerce.orderstatus.getlastorder
SELECT StatusOrder FROM COM_OrderStatus WHERE StatusOrder IS NOT NULL ORDER BY StatusOrder DESC LIMIT 1

-- query: ecommerce.orderstatus.selectFirstEnabledStatus
SELECT * FROM COM_OrderStatus WHERE StatusEnabled = 1 ORDER BY StatusOrder, StatusID LIMIT 1


-- Currencies and their exchange rates

-- query: ecommerce.currency.select
SELECT * FROM COM_Currency WHERE CurrencyID = @Id

-- query: ecommerce.currency.SelectByCurrencyName
SELECT * FROM COM_Currency WHERE CurrencyName = @CurrencyName

-- query: ecommerce.currency.selectall
SELECT * FROM COM_Currency WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.currency.selectallWithExchangeRate
-- The currencies that have a rate in the exchange table valid at @CurrentDate
SELECT * FROM COM_Currency WHERE CurrencyID IN (
    SELECT ExchangeRateToCurrencyID FROM COM_CurrencyExchangeRate WHERE ExchangeTableID = (
        SELECT ExchangeTableID FROM COM_ExchangeTable
        WHERE (ExchangeTableValidFrom IS NULL OR ExchangeTableValidFrom <= @CurrentDate) AND (ExchangeTableValidTo IS NULL OR ExchangeTableValidTo >= @CurrentDate)
        ORDER BY ExchangeTableValidFrom DESC LIMIT 1))

-- query: ecommerce.currency.SelectMainCurrency
SELECT * FROM COM_Currency WHERE CurrencyIsMain = 1 LIMIT 1

-- query: ecommerce.currency.removemaincurrency
UPDATE COM_Currency SET CurrencyIsMain = 0 WHERE CurrencyIsMain = 1

-- query: ecommerce.currency.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderCurrencyID = @ID
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartCurrencyID = @ID
UNION ALL SELECT CustomerID FROM COM_Customer WHERE CustomerPreferredCurrencyID = @ID
UNION ALL SELECT ExchagneRateID FROM COM_CurrencyExchangeRate WHERE ExchangeRateToCurrencyID = @ID
LIMIT 1

-- query: ecommerce.currency.RemoveDependencies
DELETE FROM COM_CurrencyExchangeRate WHERE ExchangeRateToCurrencyID = @Id

-- query: ecommerce.currency.selectlastvalidrate
-- The rate in the newest exchange table that is valid from before @CurrentDate
SELECT ExchangeRateValue FROM COM_CurrencyExchangeRate
WHERE ExchangeRateToCurrencyID = @CurrencyID AND ExchangeTableID = (
    SELECT ExchangeTableID FROM COM_ExchangeTable
    WHERE ExchangeTableValidFrom IS NULL OR ExchangeTableValidFrom <= @CurrentDate
    ORDER BY ExchangeTableValidFrom DESC LIMIT 1)

-- query: ecommerce.currency.selectactualvalidrate
-- The rate in the exchange table valid at @Date
SELECT ExchangeRateValue FROM COM_CurrencyExchangeRate
WHERE ExchangeRateToCurrencyID = @ID AND ExchangeTableID = (
    SELECT ExchangeTableID FROM COM_ExchangeTable
    WHERE (ExchangeTableValidFrom IS NULL OR ExchangeTableValidFrom <= @Date) AND (ExchangeTableValidTo IS NULL OR ExchangeTableValidTo >= @Date)
    ORDER BY ExchangeTableValidFrom DESC LIMIT 1)


-- Exchange tables and rates

-- query: ecommerce.exchangetable.select
SELECT * FROM COM_ExchangeTable WHERE ExchangeTableID = @Id

-- query: ecommerce.exchangetable.selectByName
SELECT * FROM COM_ExchangeTable WHERE ExchangeTableDisplayName = @TableName

-- query: ecommerce.exchangetable.selectall
SELECT * FROM COM_ExchangeTable WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.exchangetable.selectRates
SELECT COM_CurrencyExchangeRate.*, CurrencyName, CurrencyCode FROM COM_CurrencyExchangeRate
JOIN COM_Currency ON CurrencyID = ExchangeRateToCurrencyID
WHERE ExchangeTableID = @Id ORDER BY CurrencyName

-- query: ecommerce.exchangetable.SelectLastValid
-- The newest exchange table valid now (local time, as the dates are stored)
SELECT * FROM COM_ExchangeTable
WHERE (ExchangeTableValidFrom IS NULL OR ExchangeTableValidFrom <= strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))
AND (ExchangeTableValidTo IS NULL OR ExchangeTableValidTo >= strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))
ORDER BY ExchangeTableValidFrom DESC LIMIT 1

-- query: ecommerce.exchangetable.DeleteDependencies
DELETE FROM COM_CurrencyExchangeRate WHERE ExchangeTableID = @Id

-- query: ecommerce.exchangerate.select
SELECT * FROM COM_CurrencyExchangeRate WHERE ExchagneRateID = @Id

-- query: ecommerce.exchangerate.selectall
SELECT * FROM COM_CurrencyExchangeRate WHERE ##WHERE## ##ORDERBY##


-- Tax classes, their country rates and their products

-- query: ecommerce.taxclass.select
SELECT * FROM COM_TaxClass WHERE TaxClassID = @Id

-- query: ecommerce.taxclass.SelectByTaxClassName
SELECT * FROM COM_TaxClass WHERE TaxClassName = @TaxClassName

-- query: ecommerce.taxclass.selectall
SELECT * FROM COM_TaxClass WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.taxclass.CheckDependencies
SELECT SKUID FROM COM_SKUTaxClasses WHERE TaxClassID = @ID LIMIT 1

-- query: ecommerce.taxclass.removedependences
DELETE FROM COM_SKUTaxClasses WHERE TaxClassID = @TaxClassID;
DELETE FROM COM_TaxClassCountry WHERE TaxClassID = @TaxClassID;

-- query: ecommerce.taxclass.selectTaxClassCountries
-- Every country, with the class's rate where it has one
SELECT CMS_Country.CountryID, CountryDisplayName, TaxValue, IsFlatValue FROM CMS_Country
LEFT JOIN COM_TaxClassCountry ON COM_TaxClassCountry.CountryID = CMS_Country.CountryID AND TaxClassID = @TaxClassID
ORDER BY CountryDisplayName

-- query: ecommerce.taxclasscountry.select
SELECT * FROM COM_TaxClassCountry WHERE CountryID = @CountryID AND TaxClassID = @TaxClassID

-- query: ecommerce.taxclasscountry.delete
DELETE FROM COM_TaxClassCountry WHERE CountryID = @CountryID AND TaxClassID = @TaxClassID

-- query: ecommerce.taxclass.SetTaxClassProduct
INSERT INTO COM_SKUTaxClasses (SKUID, TaxClassID) VALUES (@SKUID, @TaxClassID)

-- query: ecommerce.taxclass.RemoveTaxClassProduct
DELETE FROM COM_SKUTaxClasses WHERE SKUID = @SKUID AND TaxClassID = @TaxClassID

-- query: ecommerce.taxclass.SelectTaxClassProductRelation
SELECT * FROM COM_SKUTaxClasses WHERE SKUID = @SKUID AND TaxClassID = @TaxClassID

-- query: ecommerce.taxclass.selectSKUTaxClasses
SELECT COM_TaxClass.* FROM COM_TaxClass JOIN COM_SKUTaxClasses ON COM_SKUTaxClasses.TaxClassID = COM_TaxClass.TaxClassID
WHERE SKUID = @SKUID ##ORDERBY##


-- Discount coupons and their products

-- query: ecommerce.discountcoupon.select
SELECT * FROM COM_DiscountCoupon WHERE DiscountCouponID = @Id

-- query: ecommerce.discountcoupon.SelectByDiscountCouponCode
SELECT * FROM COM_DiscountCoupon WHERE DiscountCouponCode = @DiscountCouponCode

-- query: ecommerce.discountcoupon.selectall
SELECT * FROM COM_DiscountCoupon WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.discountcoupon.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderDiscountCouponID = @ID
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartDiscountCouponID = @ID
LIMIT 1

-- query: ecommerce.discountcoupon.removedependences
DELETE FROM COM_SKUDiscountCoupon WHERE DiscountCouponID = @ID

-- query: ecommerce.discountcoupon.SetDiscountProduct
INSERT INTO COM_SKUDiscountCoupon (SKUID, DiscountCouponID) VALUES (@ID, @discountID)

-- query: ecommerce.discountcoupon.RemoveDiscountProduct
DELETE FROM COM_SKUDiscountCoupon WHERE SKUID = @ID AND DiscountCouponID = @discountID

-- query: ecommerce.discountcoupon.SelectCouponProductRelation
SELECT * FROM COM_SKUDiscountCoupon WHERE SKUID = @SKUID AND DiscountCouponID = @CouponID

-- query: ecommerce.discountcoupon.GetAllProducts
SELECT COM_SKU.*, DiscountCouponID FROM COM_SKU JOIN COM_SKUDiscountCoupon ON COM_SKUDiscountCoupon.SKUID = COM_SKU.SKUID
WHERE DiscountCouponID = @ID AND (##WHERE##) ##ORDERBY##


-- Customers and their addresses

-- query: ecommerce.customer.select
SELECT * FROM COM_Customer WHERE CustomerID = @Id

-- query: ecommerce.customer.selectall
SELECT * FROM COM_Customer WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.customer.selectlist
SELECT COM_Customer.*, UserName, CountryDisplayName FROM COM_Customer
LEFT JOIN CMS_User ON UserID = CustomerUserID
LEFT JOIN CMS_Country ON CountryID = CustomerCountryID
WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.customer.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderCustomerID = @Id
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartCustomerID = @Id
LIMIT 1

-- query: ecommerce.customer.DeleteDependencies
DELETE FROM COM_Address WHERE AddressCustomerID = @Id

-- query: ecommerce.address.select
SELECT * FROM COM_Address WHERE AddressID = @Id

-- query: ecommerce.address.selectByName
SELECT * FROM COM_Address WHERE AddressName = @AddressName

-- query: ecommerce.address.selectall
SELECT * FROM COM_Address WHERE ##WHERE## ##ORDERBY##


-- Shipping options

-- query: ecommerce.ShippingOption.select
SELECT * FROM COM_ShippingOption WHERE ShippingOptionID = @Id

-- query: ecommerce.ShippingOption.SelectByShippingOptionName
SELECT * FROM COM_ShippingOption WHERE ShippingOptionName = @ShippingOptionName AND ShippingOptionSiteID = @SiteID

-- query: ecommerce.ShippingOption.selectall
SELECT * FROM COM_ShippingOption WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.ShippingOption.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderShippingOptionID = @ID
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartShippingOptionID = @ID
UNION ALL SELECT CustomerID FROM COM_Customer WHERE CustomerPreferredShippingOptionID = @ID
LIMIT 1


-- Payment options

-- query: ecommerce.paymentoption.select
SELECT * FROM COM_PaymentOption WHERE PaymentOptionID = @Id

-- query: ecommerce.paymentoption.SelectByPaymentOptionName
SELECT * FROM COM_PaymentOption WHERE PaymentOptionName = @PaymentOptionName AND PaymentOptionSiteID = @SiteID

-- query: ecommerce.paymentoption.selectall
SELECT * FROM COM_PaymentOption WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.paymentoption.CheckDependencies
SELECT OrderID AS ID FROM COM_Order WHERE OrderPaymentOptionID = @ID
UNION ALL SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartPaymentOptionID = @ID
UNION ALL SELECT CustomerID FROM COM_Customer WHERE CustomerPrefferedPaymentOptionID = @ID
LIMIT 1


-- Shopping carts and their items (SKU rows with their units)

-- query: ecommerce.shoppingcart.select
SELECT * FROM COM_ShoppingCart WHERE ShoppingCartID = @Id

-- query: ecommerce.shoppingcart.selectbyGUID
SELECT * FROM COM_ShoppingCart WHERE ShoppingCartGUID = @ShoppingCartGUID

-- query: ecommerce.shoppingcart.selectbyUserID
-- The user's newest cart
SELECT * FROM COM_ShoppingCart WHERE ShoppingCartUserID = @ShoppingCartUserID
ORDER BY ShoppingCartLastUpdate DESC, ShoppingCartID DESC LIMIT 1

-- query: ecommerce.shoppingcart.selectItems
SELECT COM_SKU.*, SKUUnits FROM COM_ShoppingCartSKU JOIN COM_SKU ON COM_SKU.SKUID = COM_ShoppingCartSKU.SKUID
WHERE ShoppingCartID = @ShoppingCartID ORDER BY COM_ShoppingCartSKU.rowid

-- query: ecommerce.shoppingcart.selectItemsByGUID
SELECT COM_SKU.*, SKUUnits FROM COM_ShoppingCartSKU JOIN COM_SKU ON COM_SKU.SKUID = COM_ShoppingCartSKU.SKUID
JOIN COM_ShoppingCart ON COM_ShoppingCart.ShoppingCartID = COM_ShoppingCartSKU.ShoppingCartID
WHERE ShoppingCartGUID = @ShoppingCartGUID ORDER BY COM_ShoppingCartSKU.rowid

-- query: ecommerce.shoppingcart.selectItemsByUserId
-- The items of the user's newest cart
SELECT COM_SKU.*, SKUUnits FROM COM_ShoppingCartSKU JOIN COM_SKU ON COM_SKU.SKUID = COM_ShoppingCartSKU.SKUID
WHERE ShoppingCartID = (SELECT ShoppingCartID FROM COM_ShoppingCart WHERE ShoppingCartUserID = @ShoppingCartUserID
    ORDER BY ShoppingCartLastUpdate DESC, ShoppingCartID DESC LIMIT 1)
ORDER BY COM_ShoppingCartSKU.rowid

-- query: ecommerce.shoppingcart.selectItemsByOrderID
SELECT COM_SKU.*, OrderItemUnitCount, OrderItemSKUName, OrderItemUnitPrice FROM COM_OrderItem
JOIN COM_SKU ON COM_SKU.SKUID = OrderItemSKUID
WHERE OrderItemOrderID = @OrderID ORDER BY OrderItemID

-- query: ecommerce.shoppingcart.selectCartSKUUnits
SELECT SKUUnits FROM COM_ShoppingCartSKU WHERE ShoppingCartID = @ShoppingCartID AND SKUID = @SKUID

-- query: ecommerce.shoppingcart.insertCartSKUUnits
INSERT INTO COM_ShoppingCartSKU (ShoppingCartID, SKUID, SKUUnits) VALUES (@ShoppingCartID, @SKUID, @SKUUnits)

-- query: ecommerce.shoppingcart.updateCartSKUUnits
UPDATE COM_ShoppingCartSKU SET SKUUnits = @SKUUnits WHERE ShoppingCartID = @ShoppingCartID AND SKUID = @SKUID

-- query: ecommerce.shoppingcart.deleteCartSKU
DELETE FROM COM_ShoppingCartSKU WHERE ShoppingCartID = @ShoppingCartID AND SKUID = @SKUID

-- query: ecommerce.shoppingcart.deleteItems
DELETE FROM COM_ShoppingCartSKU WHERE ShoppingCartID = @ShoppingCartID

-- query: ecommerce.shoppingcart.selectexpired
SELECT * FROM COM_ShoppingCart WHERE ShoppingCartLastUpdate < @ShoppingCartLastUpdate

-- query: ecommerce.shoppingcart.selecttaxclasses
-- For each SKU of the cart, each of its tax classes that has a rate for the country
SELECT COM_SKUTaxClasses.SKUID, COM_TaxClass.TaxClassID, TaxClassDisplayName, TaxValue, IsFlatValue FROM COM_SKUTaxClasses
JOIN COM_TaxClass ON COM_TaxClass.TaxClassID = COM_SKUTaxClasses.TaxClassID
JOIN COM_TaxClassCountry ON COM_TaxClassCountry.TaxClassID = COM_SKUTaxClasses.TaxClassID AND CountryID = @CountryID
WHERE (##WHERE##) ORDER BY TaxClassDisplayName


-- Orders, their items and their status history

-- query: ecommerce.order.select
SELECT * FROM COM_Order WHERE OrderID = @Id

-- query: ecommerce.order.selectall
SELECT * FROM COM_Order WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.order.selectorderlist
SELECT COM_Order.*, CustomerFirstName, CustomerLastName, CustomerCompany, StatusDisplayName, CurrencyCode, CurrencyFormatString FROM COM_Order
LEFT JOIN COM_Customer ON CustomerID = OrderCustomerID
LEFT JOIN COM_OrderStatus ON StatusID = OrderStatusID
LEFT JOIN COM_Currency ON CurrencyID = OrderCurrencyID
WHERE ##WHERE## ##ORDERBY##

-- query: ecommerce.order.removedependencies
DELETE FROM COM_OrderItem WHERE OrderItemOrderID = @OrderID;
DELETE FROM COM_OrderStatusUser WHERE OrderID = @OrderID;

-- query: ecommerce.orderitem.select
SELECT * FROM COM_OrderItem WHERE OrderItemID = @Id

-- query: ecommerce.orderitem.deleteallitemsbyorderid
DELETE FROM COM_OrderItem WHERE OrderItemOrderID = @Id

-- query: ecommerce.OrderStatusUser.select
SELECT * FROM COM_OrderStatusUser WHERE OrderStatusUserID = @Id

-- query: ecommerce.OrderStatusUser.selectlist
SELECT COM_OrderStatusUser.*, FromStatus.StatusDisplayName AS FromStatusDisplayName, ToStatus.StatusDisplayName AS ToStatusDisplayName
FROM COM_OrderStatusUser
LEFT JOIN COM_OrderStatus AS FromStatus ON FromStatus.StatusID = FromStatusID
LEFT JOIN COM_OrderStatus AS ToStatus ON ToStatus.StatusID = ToStatusID
WHERE OrderID = @OrderID ORDER BY Date, OrderStatusUserID
