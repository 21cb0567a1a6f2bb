/*
 * Collects merge-field properties from a set of objects and substitutes their values into plain
 * text or HTML. The constructor reads every property that carries MergeFieldAttribute, stores its
 * current value on that attribute instance, and keeps the list sorted by resource key. The Apply
 * methods then replace each placeholder key with its value. RefreshMergeFieldValues rereads the
 * objects and copies the new values onto stored entries that match by key. SKImage values are kept
 * but never substituted into text.
 */
using Common_Extensions.Conversions;

using System.Linq;
using System.Reflection;
using System.Resources;
using System.Web;

namespace Common_AppLayer.Tokens
{
    public class MergeFieldTokenCollection
    {
        private bool ignoreNullValues = false;
        private List<MergeFieldAttribute> mergeFieldTokens = new List<MergeFieldAttribute>();
        public MergeFieldTokenCollection(List<object> _mergeFieldClasses, ResourceManager resources, bool _ignoreNullValues)
        {
            // This must be set before the scan below, because GetApplicableMergeFieldItems reads
            // it.
            ignoreNullValues = _ignoreNullValues;
            mergeFieldTokens = GetApplicableMergeFieldItems(_mergeFieldClasses, resources);
        }

        public List<MergeFieldAttribute> ToList()
        {
            return mergeFieldTokens;
        }

        public string ApplyMergeFieldsToPlainTextAndReturnPlainText(string plainTextIn)
        {
            // Null input gives an empty string.
            if (plainTextIn == null) return "";
            string ret = plainTextIn;
            foreach (MergeFieldAttribute mergeFieldItem in mergeFieldTokens)
            {
                // An image has no text form, so its placeholder is left in the text.
                if (!(mergeFieldItem.MergeFieldValue is SkiaSharp.SKImage))
                    ret = ret.Replace(mergeFieldItem.MergeFieldKey, mergeFieldItem.MergeFieldValue.ToString());
            }
            return ret;
        }

        public string ApplyMergeFieldsToHTMLTextAndReturnHTML(string htmlTextIn)
        {
            if (htmlTextIn == null) return "";
            string ret = htmlTextIn;
            foreach (MergeFieldAttribute mergeFieldItem in mergeFieldTokens)
            {
                // A link field becomes an anchor whose href is the attribute-encoded value. Its
                // text is LinkText, or the value itself when LinkText is empty.
                if (mergeFieldItem.IsLink)
                {
                    string linkText = mergeFieldItem.LinkText;
                    string mergeField = mergeFieldItem.MergeFieldValue.ToString();
                    if (string.IsNullOrEmpty(linkText))
                    {
                        linkText = mergeField;
                    }

                    string realLinkString = String.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(mergeField), HttpUtility.HtmlEncode(linkText));
                    // HTML input holds the key in encoded form, for example &lt;&lt; instead of
                    // <<, so the encoded key is the one searched for.
                    ret = ret.Replace(mergeFieldItem.HtmlEncodedMergeFieldKey, realLinkString);
                }
                else
                {
                    // A plain value is HTML-encoded before it is inserted.
                    if (!(mergeFieldItem.MergeFieldValue is SkiaSharp.SKImage))
                        ret = ret.Replace(mergeFieldItem.HtmlEncodedMergeFieldKey, HttpUtility.HtmlEncode(mergeFieldItem.MergeFieldValue.ToString()));
                }
            }
            return ret;
        }

        public List<MergeFieldAttribute> GetApplicableMergeFieldItems(List<object> _mergeFieldClasses, ResourceManager resources)
        {
            List<MergeFieldAttribute> mergeFieldTokens = new List<MergeFieldAttribute>();
            if (_mergeFieldClasses == null) return mergeFieldTokens;
            // Null entries in the list are skipped.
            var _mergeFieldClasses1 = _mergeFieldClasses.Where(o => o != null);
            foreach (object o in _mergeFieldClasses1) //Kwa some reason, sometimes can be null
            {
                var enumerable = o.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo property in enumerable)
                {
                    Attribute attrE = property.GetCustomAttribute(typeof(MergeFieldAttribute));
                    if (attrE != null)
                    {
                        MergeFieldAttribute attr = (MergeFieldAttribute)attrE;
                        // Each attribute gets the caller's resources, so its key and names resolve
                        // against them.
                        attr.Resources = resources;
                        // Values are stored as read, and null becomes "". An SKImage value
                        // therefore keeps its type.
                        attr.MergeFieldValue = property.GetValue(o) ?? "";
                        // With ignoreNullValues set, a field whose value was null or an empty
                        // string is left out of the list.
                        if (ignoreNullValues && (attr.MergeFieldValue == null || ((attr.MergeFieldValue is string) && string.IsNullOrEmpty(attr.MergeFieldValue.ToString("", "")))))
                        {
                            continue;
                        }
                        else mergeFieldTokens.Add(attr);
                    }
                }
            }
            //Sort it
            var ret = mergeFieldTokens.OrderBy(a => a.ResourceKeyName).ToList();
            // Sorted by ResourceKeyName, so CommonMergeFields_TodayAmOrPm comes before
            // CommonMergeFields_TodayDate, and replacements run in that order.
            return ret;
        }

        public void RefreshMergeFieldValues(List<object> mList)
        {
            if (mList == null) return;
            var mList1 = mList.Where(o => o != null);
            foreach (var t in mList1) //Kwa some reason, sometimes can be null
            {
                var enumerable = t.GetType().GetProperties();
                foreach (var property in enumerable)
                {
                    Attribute attrE = property.GetCustomAttribute(typeof(MergeFieldAttribute));
                    if (attrE != null)
                    {
                        MergeFieldAttribute att = (MergeFieldAttribute)attrE;
                        // The fresh instance gets the stored resources so that its MergeFieldKey
                        // resolves the same way as the stored entries. When nothing is stored, the
                        // null falls back to the default resources.
                        att.Resources = mergeFieldTokens.FirstOrDefault()?.Resources;
                        // The value lands on the fresh instance first and is then copied onto the
                        // stored entry.
                        att.MergeFieldValue = property.GetValue(t) ?? "";
                        // Entries are matched by key. A property that is not in the stored list,
                        // such as one dropped as empty, is not added back.
                        var mergeFieldItem = mergeFieldTokens.Where(t0 => t0.MergeFieldKey == att.MergeFieldKey).FirstOrDefault();
                        if (mergeFieldItem != null) mergeFieldItem.MergeFieldValue = att.MergeFieldValue;
                    }
                }
            }
        }
    }
}
