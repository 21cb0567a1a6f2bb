using EltaVik;
using EltaVik.Attributes;
using EltaVik.Entities;
using EltaVik.Entities.AddressEntities;
using Microsoft.Data.Sqlite;
using ZalraVia.Conversions;

namespace Common.Tests;

public class DataReaderTests
{
    static SqliteDataReader Query(SqliteConnection con, string sql)
    {
        var cmd = con.CreateCommand();
        cmd.CommandText = sql;
        return cmd.ExecuteReader();
    }

    [Fact]
    public void mappers_read_rows_from_a_sqlite_reader()
    {
        using var con = new SqliteConnection("Data Source=:memory:");
        con.Open();
        using (var dr = Query(con, "SELECT 7 AS AddressCountryId, 'AT' AS Alpha2, 'AUT' AS Alpha3, '040' AS Iso, 'Austria' AS Name, NULL AS CountryCode"))
        {
            Assert.True(dr.Read());
            var country = AddressCountry.GetObjByDataReader(dr);
            // The NULL CountryCode is read as an empty string, not null.
            Assert.Equal((7, "AT", "AUT", "040", "Austria", ""), (country.AddressCountryId, country.Alpha2, country.Alpha3, country.Iso, country.Name, country.CountryCode));
            // HasColumn matches names without regard to case.
            Assert.True(dr.HasColumn("alpha3"));
        }
        using (var dr = Query(con, "SELECT 2 AS LanguageId, 'de' AS Abbr, 'Deutsch' AS Name, 1 AS IsDefault, 0 AS Active, 5 AS Id"))
        {
            Assert.True(dr.Read());
            var language = Language.GetObjByDataReader(dr);
            // IsDefault 1 is read as true.
            Assert.Equal((2, "de", "Deutsch", true), (language.LanguageId, language.Abbr, language.Name, language.IsDefault));
            // The same row is read again by another mapper: SelectItem takes the Id and Name
            // columns, and Active 0 becomes false.
            var item = SelectItem.GetObjByDataReader(dr);
            Assert.Equal((5, "Deutsch", false), (item.Id, item.Name, item.Active));
        }
        var images = con.CreateCommand();
        images.CommandText = "SELECT $img AS ImgData, 40 AS ImgWidth, 20 AS ImgHeight, 3 AS ImgSizeBytes, 'a.png' AS ImgFileName, NULL AS ImgDescription, " +
            "NULL AS ThumbnailData, 4 AS ThumbnailWidth, 2 AS ThumbnailHeight, 0 AS ThumbnailSizeBytes";
        images.Parameters.AddWithValue("$img", new byte[] { 1, 2, 3 });
        using (var dr = images.ExecuteReader())
        {
            Assert.True(dr.Read());
            var image = new ImageEntityWithThumbnail();
            ImageEntityWithThumbnail.SetObjByDataReader(dr, image);
            Assert.Equal([1, 2, 3], image.ImgData);
            // Width and height come back as floats, and the NULL description as an empty string.
            Assert.Equal((40f, 20f, 3, "a.png", ""), (image.ImgWidth, image.ImgHeight, image.ImgSizeBytes, image.ImgFileName, image.ImgDescription));
            // The NULL ThumbnailData gives an empty array, not null.
            Assert.Equal((0, 4, 2), (image.ThumbnailData.Length, image.ThumbnailWidth, image.ThumbnailHeight));
        }
    }

    public class Row
    {
        [Filterable("Town")]
        [SearchProperty(false, columnOrder: 3)]
        public string City { get; set; } = "";

        [Filterable("Code", "PostalCode")]
        [SearchProperty(true, 60, columnOrder: 1)]
        public string Zip { get; set; } = "";

        public string Hidden { get; set; } = "";
    }

    [Fact]
    public void grid_column_readers_order_columns_by_attribute()
    {
        var lookup = LookupListPropertyStruct.GetLookupListProperties(typeof(AddressCountry));
        // The first two columns are sorted before comparing, so only their set is checked, not
        // their order.
        Assert.Equal(["AddressCountryId", "CountryCode"], lookup.Take(2).Select(p => p._Property.Name).OrderBy(n => n));
        Assert.Equal(["Name", "Alpha3"], lookup.Skip(2).Select(p => p._Property.Name));
        // Exactly one lookup column is the display member, and it is sorted.
        Assert.True(lookup.Single(p => p._Attribute.IsDisplayMember)._Attribute.Sorted);

        var manager = ManagerListPropertyStruct.GetManagerListProperties(typeof(AddressState));
        Assert.Equal([("ShortState", 100), ("Name", 200)], manager.Select(p => (p._Property.Name, ((ManagerListPropertyAttribute)p._Attribute).Width)));

        var search = ManagerListPropertyStruct.GetSearchAttributeProperties(typeof(Row));
        // Search columns follow columnOrder, so Zip (1) comes before City (3); Hidden has no
        // attribute and is left out.
        Assert.Equal([("Zip", true), ("City", false)], search.Select(p => (p._Property.Name, ((SearchPropertyAttribute)p._Attribute).Visible)));

        var filters = FilterablePropertyListItem.GetFilterablePropertyList(typeof(Row));
        // With one name, Filterable uses the display name as the field name too.
        Assert.Equal([("City", "Town", "Town"), ("Zip", "Code", "PostalCode")],
            filters.Select(f => (f._Property.Name, f._Attribute.DisplayName, f._Attribute.FieldName)).OrderBy(f => f.Name));
    }
}
