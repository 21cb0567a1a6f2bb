/*
 * Attribute that marks a property as a merge field and builds its placeholder key and display
 * names from a resource manager. The category and name are looked up in resources, and fall back
 * to the raw strings when no entry is found. MergeFieldTokenCollection sets Resources and
 * MergeFieldValue on each instance it reads.
 */
using System.Resources;
using System.Web;

namespace Common_AppLayer.Tokens
{
	public class MergeFieldAttribute : Attribute
	{
		private ResourceManager? _resourceManager;

		private string _resourceKeyName = "";

		private string _category = "";

		public string MergeField { get; set; } = "";

		public string LinkText { get; set; } = "";

		public const string CATEGORY_RESOURCE_KEY_PREFIX = "MFCategory";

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
				// Falls back to the assembly's own resources when none has been set, including
				// after null is assigned.
				return _resourceManager ?? Properties.Resources.ResourceManager;
			}
			set
			{
				_resourceManager = value;
			}
		}

		public bool IsLink { get; set; }

		public string Category
		{
			get
			{
				var ret = Resources.GetString(CATEGORY_RESOURCE_KEY_PREFIX + "_" + _category);
				// Looks up the key "MFCategory_" plus the category. For example, category
				// CommonMergeFields with no resource entry stays CommonMergeFields.
				return string.IsNullOrEmpty(ret) ? _category ?? "" : ret;
			}
		}

		/// <summary>
		/// Builds a key such as &lt;&lt;CommonMergeFields_TodayDate&gt;&gt; when no category
		/// resource exists. Because the key depends on Resources, it can change if Resources
		/// changes.
		/// </summary>
		public string MergeFieldKey => $"<<{Category}_{MergeField}>>";

		public string HtmlEncodedMergeFieldKey => HttpUtility.HtmlEncode(MergeFieldKey);

		public string CalculatedName
		{
			get
			{
				var ret = Resources.GetString(ResourceKeyName);
				// With no resource entry, the name becomes "(Category): MergeField".
				return string.IsNullOrEmpty(ret) ? "(" + Category + "): " + MergeField : ret;
			}
		}

		public string ResourceKeyName
		{
			get
			{
				// By default the key is the raw category, not the resolved one, joined to the
				// field name with an underscore.
				return string.IsNullOrEmpty(_resourceKeyName) ? _category + "_" + MergeField : _resourceKeyName;
			}
		}

		public string CalculatedNameWithoutCategory
		{
			get
			{
				// Looks up the resource key with "1" appended, and falls back to the bare field
				// name.
				var ret = Resources.GetString(ResourceKeyName + "1");
				return string.IsNullOrEmpty(ret) ? MergeField ?? "" : ret;
			}
		}

		public object? MergeFieldValue { get; set; }
		public object GetValue()
		{
			return MergeField;
		}

		public string GetDescription()
		{
			return ResourceKeyName;
		}
	}
}
