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
