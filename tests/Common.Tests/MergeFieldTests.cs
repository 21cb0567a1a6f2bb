using System.Resources;
using EltaVik;
using EltaVik.Tokens;
using SkiaSharp;

namespace Common.Tests;

public class MergeFieldTests
{
    public class Customer
    {
        [MergeField("Name", "Customer")]
        public string Name { get; set; } = "";

        [MergeField("Web", "Customer", isLink: true, linkText: "our site")]
        public string Web { get; set; } = "";

        [MergeField("Note", "Customer")]
        public string? Note { get; set; }
    }

    public class Branch
    {
        [MergeField("Name", "Branch")]
        public string Name { get; set; } = "";

        [MergeField("Logo", "Branch")]
        public SKImage? Logo { get; set; }
    }

    /// <summary>
    /// Translates the category "Branch" as "Filiale".
    /// </summary>
    class GermanResources : ResourceManager
    {
        public override string? GetString(string name) => name == "MFCategory_Branch" ? "Filiale" : null;
    }

    static readonly ResourceManager Resources = new("EltaVik.Properties.Resources", typeof(MergeFieldAttribute).Assembly);

    [Fact]
    public void fills_placeholders_in_plain_text_and_html()
    {
        var customer = new Customer { Name = "Ann & Bob", Web = "https://example.org/?a=1&b=2" };
        // The null entry in the source list is skipped without error.
        var tokens = new MergeFieldTokenCollection([customer, new CommonMergeFields(), null], Resources, false);

        // Plain text keeps the ampersands unescaped; placeholders take the form <<Category_Name>>.
        Assert.Equal("Dear Ann & Bob, see https://example.org/?a=1&b=2 (" + DateTime.UtcNow.Year + ")",
            tokens.ApplyMergeFieldsToPlainTextAndReturnPlainText("Dear <<Customer_Name>>, see <<Customer_Web>> (<<CommonMergeFields_TodayYear4>>)"));
        // In HTML the placeholders arrive escaped, values are HTML-encoded, and a link field
        // becomes an anchor showing its linkText.
        Assert.Equal("<p>Ann &amp; Bob: <a href=\"https://example.org/?a=1&amp;b=2\">our site</a></p>",
            tokens.ApplyMergeFieldsToHTMLTextAndReturnHTML("<p>&lt;&lt;Customer_Name&gt;&gt;: &lt;&lt;Customer_Web&gt;&gt;</p>"));
    }

    [Fact]
    public void Ignoring_null_values_drops_empty_fields_and_refresh_updates_held_ones()
    {
        var customer = new Customer { Name = "Ann" };
        var tokens = new MergeFieldTokenCollection([customer], Resources, true);
        // With nulls ignored, the empty Web and the null Note get no token.
        Assert.Equal(["Customer_Name"], tokens.ToList().Select(t => t.ResourceKeyName));

        customer.Name = "Eve";
        customer.Note = "late";
        tokens.RefreshMergeFieldValues([customer]);
        // Refresh only updates tokens already held, so the Note dropped at creation keeps its
        // placeholder.
        Assert.Equal("Eve <<Customer_Note>>", tokens.ApplyMergeFieldsToPlainTextAndReturnPlainText("<<Customer_Name>> <<Customer_Note>>"));
        // Null HTML gives an empty string.
        Assert.Equal("", tokens.ApplyMergeFieldsToHTMLTextAndReturnHTML(null));
    }

    [Fact]
    public void image_fields_keep_their_placeholder_and_refresh_uses_the_collections_resources()
    {
        var branch = new Branch { Name = "Linz", Logo = SKImage.Create(new SKImageInfo(2, 2)) };
        var tokens = new MergeFieldTokenCollection([branch], new GermanResources(), false);
        // The category comes from the resource MFCategory_Branch, so placeholders read "Filiale";
        // the image field leaves its placeholder in the text.
        Assert.Equal("Linz <<Filiale_Logo>>", tokens.ApplyMergeFieldsToPlainTextAndReturnPlainText("<<Filiale_Name>> <<Filiale_Logo>>"));

        branch.Name = "Graz";
        // Refresh keeps the resources the collection was built with, so the keys still read
        // "Filiale".
        tokens.RefreshMergeFieldValues([branch]);
        Assert.Equal("Graz <<Filiale_Logo>>", tokens.ApplyMergeFieldsToPlainTextAndReturnPlainText("<<Filiale_Name>> <<Filiale_Logo>>"));
    }
}
