/*
 * Marks a property as a merge field and derives, from a category and field name, the placeholder
 * text templates use and its display labels. The category and labels are looked up in a resource
 * manager, falling back to the raw names when a lookup gives null or empty. MergeFieldValue is
 * filled in from outside before the placeholders are replaced.
 */
using EltaVik.Properties;
using System.Resources;

namespace EltaVik.Tokens;
public class MergeFieldAttribute : Attribute
{
    public const string CATEGORY_RESOURCE_KEY_PREFIX = "MFCategory";

    private ResourceManager? _resourceManager;
    private string? _resourceKeyName = "";
    private string _category = "";

    public string MergeField { get; set; } = "";
    public string LinkText { get; set; } = "";

    public MergeFieldAttribute(string mergeField, string category, string? resourceKeyName = null, bool isLink = false, string linkText = "")
    {
        MergeField = mergeField ?? "";
        IsLink = isLink;
        LinkText = linkText ?? "";
        _resourceKeyName = resourceKeyName;
        _category = category;
    }

    public ResourceManager Resources
    {
        get
        {
            // Without an assigned manager, the assembly's own Resources table is used.
            return _resourceManager ?? EltaVik.Properties.Resources.ResourceManager;
        }
        set
        {
            _resourceManager = value;
        }
    }

    public bool IsLink { get; set; }

    /// <summary>
    /// it's the resource (translated) or the category emptystring
    /// </summary>
    public string Category
    {
        get
        {
            // Looks up "MFCategory_" plus the raw category, e.g. "MFCategory_CommonMergeFields";
            // GetString returns null for a missing key, which falls through to the raw category.
            string ret = Resources.GetString(CATEGORY_RESOURCE_KEY_PREFIX + "_" + _category);
            if (!string.IsNullOrEmpty(ret))
            {
                return ret;
            }
            else
            {
                return _category ?? "";
            }
        }
    }
    public string MergeFieldKey
    {
        get
        {
            // The key embeds the translated category, so templates must use that same translation:
            // untranslated, category "CommonMergeFields" and field "TodayDate" give
            // "<<CommonMergeFields_TodayDate>>".
            return $"<<{Category}_{MergeField}>>";
        }
    }
    public string HtmlEncodedMergeFieldKey
    {
        get
        {
            // HTML templates store the angle brackets as &lt; and &gt;, so the match has to be
            // made on the encoded form.
            return System.Web.HttpUtility.HtmlEncode(MergeFieldKey);
        }
    }


    /// <summary>
    /// (Category) Fieldname, example: (Showroom) PSTypeLanguage. 
    /// </summary>
    public string CalculatedName
    {
        get
        {
            string rs = Resources.GetString(ResourceKeyName);
            if (!string.IsNullOrEmpty(rs))
            {
                return rs;
            }
            else
            {
                // The fallback reads like "(CommonMergeFields): TodayDate".
                return "(" + this.Category + "): " + MergeField;
            }
        }
    }
    /// <summary>
    /// Showroom
    /// </summary>
    public string RawTranslatedCategory
    {
        get
        {
            return Category ?? "";
        }
    }
    /// <summary>
    /// PSTypeLanguage (translated)
    /// </summary>
    public string RawTranslatedFieldName
    {
        get
        {
            string rs = Resources.GetString(ResourceKeyName);
            if (!string.IsNullOrEmpty(rs))
            {
                return rs;
            }
            else
            {
                return MergeField ?? "";
            }
        }
    }

    public string ResourceKeyName
    {
        get
        {
            // Unlike the placeholder key, this uses the raw category, so it stays the same under
            // any translation, e.g. "CommonMergeFields_TodayDate".
            return string.IsNullOrEmpty(_resourceKeyName) ? _category + "_" + MergeField : _resourceKeyName;
        }
    }


    /// <summary>
    /// PSTypeLanguage
    /// </summary>
    public string CalculatedNameWithoutCategory
    {
        get
        {
            // Reads a separate resource entry whose key is ResourceKeyName with "1" appended.
            string rs = Resources.GetString(ResourceKeyName + "1");
            if (!string.IsNullOrEmpty(rs))
            {
                return rs;
            }
            else
            {
                return MergeField ?? "";
            }
        }
    }

    public object? MergeFieldValue { get; set; }
    /// <summary>
    /// Returns the field name, not MergeFieldValue.
    /// </summary>
    public object GetValue()
    {
        return MergeField;
    }

    public string GetDescription()
    {
        return ResourceKeyName;
    }

}
