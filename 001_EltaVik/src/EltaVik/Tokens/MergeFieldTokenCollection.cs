/*
 * Gathers merge-field properties from a set of objects and substitutes their values into
 * plain-text or HTML templates. The constructor captures each value once; RefreshMergeFieldValues
 * rereads the objects and copies new values onto the tokens already held, matched by key. Image
 * values stay objects and are never written into text, so their placeholders remain in place.
 */
using ZalraVia.Conversions;
using SkiaSharp;
using System.Reflection;
using System.Resources;

namespace EltaVik.Tokens;

public class MergeFieldTokenCollection
{
    bool ignoreNullValues = false;
    List<MergeFieldAttribute> mergeFieldTokens = [];


    public MergeFieldTokenCollection(List<object?> _mergeFieldClasses, ResourceManager resources, bool _ignoreNullValues)
    {
        // Set before the scan below, which reads it to decide whether empty values are kept.
        ignoreNullValues = _ignoreNullValues;
        mergeFieldTokens = GetApplicableMergeFieldItems(_mergeFieldClasses, resources);
    }
    public List<MergeFieldAttribute> ToList()
    {
        return mergeFieldTokens;
    }

    public string ApplyMergeFieldsToPlainTextAndReturnPlainText(string? plainTextIn)
    {
        if (plainTextIn == null)
        {
            // A null template yields an empty string rather than null.
            return "";
        }

        string plainText = plainTextIn;

        foreach (var item in mergeFieldTokens)
        {
            // Replacement is literal and case-sensitive; each token replaces every occurrence of
            // its key.
            if (item.MergeFieldValue is not SKImage)
                plainText = plainText.Replace(item.MergeFieldKey, item.MergeFieldValue.ToString());
        }
        return plainText;
    }

    public string ApplyMergeFieldsToHTMLTextAndReturnHTML(string? htmlTextIn)
    {
        if (htmlTextIn == null)
        {
            return "";
        }

        string htmlText = htmlTextIn;

        foreach (var item in mergeFieldTokens)
        {
            // Link tokens are checked first, so their value is always turned into text, even when
            // it is an image.
            if (item.IsLink)
            {
                // Link text falls back to the URL; both are HTML-encoded, so a value "a&b" becomes
                // href="a&amp;b".
                string linkText = item.LinkText;
                string linkUrl = item.MergeFieldValue.ToString();
                if (string.IsNullOrEmpty(linkText))
                {
                    linkText = linkUrl;
                }
                string newValue = string.Format("<a href=\"{0}\">{1}</a>", System.Web.HttpUtility.HtmlEncode(linkUrl), System.Web.HttpUtility.HtmlEncode(linkText));
                htmlText = htmlText.Replace(item.HtmlEncodedMergeFieldKey, newValue);
            }
            else if (item.MergeFieldValue is not SKImage)
            {
                htmlText = htmlText.Replace(item.HtmlEncodedMergeFieldKey, System.Web.HttpUtility.HtmlEncode(item.MergeFieldValue.ToString()));
            }

        }
        return htmlText;
    }

    /// <summary>
    /// Null objects in the list are skipped. Each value other than an image is stored as a string, and null becomes "".
    /// </summary>
    public List<MergeFieldAttribute> GetApplicableMergeFieldItems(List<object?>? _mergeFieldClasses, ResourceManager resources)
    {
        List<MergeFieldAttribute> list = new List<MergeFieldAttribute>();
        if (_mergeFieldClasses == null)
        {
            return list;
        }

        List<object?> mfClassList = _mergeFieldClasses.Where(o => o != null).ToList();
        foreach (var mfClass in mfClassList)
        {
            PropertyInfo[] properties = mfClass.GetType().GetProperties();
            foreach (var propInfo in properties)
            {
                if (Attribute.GetCustomAttribute(propInfo, typeof(MergeFieldAttribute)) is MergeFieldAttribute attr)
                {
                    // Each token gets the given manager, so its category and labels translate
                    // through it.
                    attr.Resources = resources;
                    object? rawValue = propInfo.GetValue(mfClass);
                    attr.MergeFieldValue = rawValue is SKImage ? rawValue : rawValue?.ToString() ?? "";

                    // When ignoring nulls, empty values are dropped as well, since every value other
                    // than an image has already been turned into a string.
                    if (!ignoreNullValues ||
    (attr.MergeFieldValue != null && (!(attr.MergeFieldValue is string str) || !string.IsNullOrEmpty(str.ToString()))))
                    {
                        list.Add(attr);
                    }
                }
            }
        }

        // Sorting by ResourceKeyName fixes the replacement order, alphabetical by raw category
        // then field name.
        return list.OrderBy(a => a.ResourceKeyName).ToList();

    }

    public void RefreshMergeFieldValues(List<object?>? mList)
    {
        if (mList == null)
        {
            return;
        }
        List<object?> mfClassList = mList.Where(o => o != null).ToList();
        foreach (var m in mfClassList)
        {
            PropertyInfo[] properties = m.GetType().GetProperties();
            foreach (var info in properties)
            {
                if (Attribute.GetCustomAttribute(info, typeof(MergeFieldAttribute)) is MergeFieldAttribute att)
                {
                    // The rescanned attribute has to translate like the stored tokens, or its
                    // translated key would not match; the first token's manager stands for all of
                    // them.
                    if (mergeFieldTokens.Count > 0)
                    {
                        att.Resources = mergeFieldTokens[0].Resources;
                    }
                    object? rawValue = info.GetValue(m);
                    att.MergeFieldValue = rawValue is SKImage ? rawValue : rawValue?.ToString() ?? "";

                    // Only existing tokens are updated; a property that was dropped as empty, or
                    // was never scanned, is not added even if it now has a value.
                    MergeFieldAttribute? mInner = mergeFieldTokens.Where(t0 => t0.MergeFieldKey == att.MergeFieldKey).FirstOrDefault();
                    if (mInner != null)
                    {
                        mInner.MergeFieldValue = att.MergeFieldValue;
                    }

                }
            }

        }

    }
}
