using EltaVik.Enums;
using EltaVik.Properties;
using SkiaSharp;
using System.Text.Json;
using ZalraVia;
using ZalraVia.Conversions;
using ZalraVia.EncryptionHelper;
using ZalraVia.EnumAndResourceHelper;
using ZalraVia.NewtonsoftJson;
using ZalraVia.SystemJson;
using ZalraVia.ValidationChecks;

namespace Common.Tests;

public class ConversionTests
{
    public class Setting
    {
        public string Name { get; set; } = "";
        public List<int> Values { get; set; } = [];
        public SKColor Colour { get; set; }
    }

    [Fact]
    public void conversions_json_encoding_enum_lists_and_validators()
    {
        Assert.Equal((42, 7L, -1, true, false), ("42".ToInt(), DBNull.Value.ToLong(7), new SKColor(255, 255, 255, 255).ToInt(), 1L.ToBooleanFromDatabase(), "yes".ToBoolean()));
        Assert.Equal(("", "n/a", "2024-02-29"), (((object?)null).ToString(""), DBNull.Value.ToString("n/a"), new DateTime(2024, 2, 29).ToString("yyyy-MM-dd", "")));
        Assert.Equal(new DateTime(2024, 2, 29), "29.02.2024".ExtractDateFromCustomFormat("dd.mm.yyyy"));

        var setting = new Setting { Name = "grid", Values = [1, 2], Colour = new SKColor(0x10, 0x20, 0x30) };
        var newtonsoft = setting.ToJsonString().ToObjectByJasonString<Setting>();
        Assert.Equal("grid", newtonsoft.Name);
        Assert.Equal([1, 2], newtonsoft.Values);
        var options = new JsonSerializerOptions(ZalraVia.SystemJson.Extensions.JsonSerializerOptionsProvider.Options) { Converters = { new JsonConverters.ColorJsonConverter() } };
        string json = JsonSerializer.Serialize(setting, options);
        Assert.Contains("\"colour\":\"#102030\"", json);
        var systemJson = JsonSerializer.Deserialize<Setting>(json, options)!;
        Assert.Equal(("grid", setting.Colour), (systemJson.Name, systemJson.Colour));

        string encoded = "Pa55 wörd!".Encode();
        Assert.Equal("080097053053032119246114100033", encoded);
        Assert.Equal("Pa55 wörd!", encoded.Decode());

        Assert.Equal(["None", "Pin To Top", "Pin To End"], typeof(PositionPriorityEnum).ToStringListForEnum(EnumResources.ResourceManager));
        Assert.Equal([(0, "Male"), (1, "Female"), (2, "Other")], typeof(GenderEnum).ToEnumListStruct(EnumResources.ResourceManager).Select(e => (e.Id, e.Name)));

        Assert.Equal((true, false, true), ("ann.lee@example.org".IsValidEmailAddress(), "ann.example.org".IsValidEmailAddress(), "".IsValidEmailAddress(nullIsValid: true)));
        Assert.Equal((true, false), ("+43 (660) 123-4567".IsValidMobileNumber(), "12".IsValidMobileNumber()));
        Assert.Equal((true, false), ("https://example.org/x".IsValidUrl(), "ftp://example.org".IsValidUrl()));
    }

    public class Entry
    {
        public string Name { get; set; } = "";
    }

    [Fact]
    public void json_is_read_as_the_type_the_caller_asks_for_not_the_type_it_names()
    {
        // A message written by a program whose own class is Setting, read by one whose class is Entry.
        string json = new Setting { Name = "grid" }.ToJsonString();
        Assert.Equal("grid", json.ToObjectByJasonString<Entry>()?.Name);
        Assert.Equal("grid", (json.ToObjectByJasonString(typeof(Entry)) as Entry)?.Name);
        Assert.IsNotType<Setting>(json.ToObjectByJasonString(null));
    }

    [Fact]
    public void two_digit_years_query_text_and_addresses_inside_other_text()
    {
        Assert.Equal(new DateTime(2024, 2, 29), "29.02.24".ExtractDateFromCustomFormat("dd.mm.yy"));
        Assert.Equal("q=Tom%20%26%20Jerry", "Tom & Jerry".ToQueryString("q"));
        Assert.False("write to ann.lee@example.org today".IsValidEmailAddress());
    }
}
