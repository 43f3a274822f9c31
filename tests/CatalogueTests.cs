using System;
using System.Data;

using CMS.CMSEcommerce;
using CMS.Ecommerce;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Jobs 1-15: the catalogue and the store's settings, through their providers.
    /// </summary>
    public class CatalogueTests : DatabaseTest
    {
        [Fact]
        public void Manufacturers_AreSavedReadListedChangedAndDeleted()
        {
            ManufacturerInfo acme = new ManufacturerInfo();
            acme.ManufacturerDisplayName = "Acme";
            acme.ManufacturerEnabled = true;
            ManufacturerInfoProvider.SetManufacturerInfo(acme);
            ManufacturerInfo globex = new ManufacturerInfo();
            globex.ManufacturerDisplayName = "Globex";
            globex.ManufacturerEnabled = false;
            ManufacturerInfoProvider.SetManufacturerInfo(globex);

            Assert.Equal("Acme", ManufacturerInfoProvider.GetManufacturerInfo(acme.ManufacturerID).ManufacturerDisplayName);
            Assert.Equal(globex.ManufacturerID, ManufacturerInfoProvider.GetManufacturerInfo("Globex").ManufacturerID);
            Assert.Equal(new[] { "Acme" }, Names(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Enabled), "ManufacturerDisplayName"));
            Assert.Equal(new[] { "Globex" }, Names(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Disabled), "ManufacturerDisplayName"));
            Assert.Equal(new[] { "Acme", "Globex" }, Names(ManufacturerInfoProvider.GetAllManufacturers(StatusEnum.Both), "ManufacturerDisplayName"));

            globex.ManufacturerEnabled = true;
            ManufacturerInfoProvider.SetManufacturerInfo(globex);
            Assert.True(ManufacturerInfoProvider.GetManufacturerInfo(globex.ManufacturerID).ManufacturerEnabled);

            SKUInfo sku = NewSku("Anvil", 10);
            sku.SKUManufacturerID = acme.ManufacturerID;
            SKUInfoProvider.SetSKUInfo(sku);
            Assert.True(ManufacturerInfoProvider.CheckDependencies(acme.ManufacturerID));
            Assert.False(ManufacturerInfoProvider.CheckDependencies(globex.ManufacturerID));

            ManufacturerInfoProvider.DeleteManufacturerInfo(globex.ManufacturerID);
            Assert.Null(ManufacturerInfoProvider.GetManufacturerInfo(globex.ManufacturerID));
        }


        private static SKUInfo NewSku(string name, double price)
        {
            SKUInfo sku = new SKUInfo();
            sku.SKUName = name;
            sku.SKUPrice = price;
            sku.SKUEnabled = true;
            return sku;
        }


        private static string[] Names(DataSet ds, string column)
        {
            DataRowCollection rows = ds.Tables[0].Rows;
            string[] names = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                names[i] = (string)rows[i][column];
            }
            return names;
        }
    }
}
