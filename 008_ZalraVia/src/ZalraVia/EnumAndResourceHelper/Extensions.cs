/*
 * Turns an enum type into display names, list entries and images looked up in a ResourceManager.
 * Names use the resource key "TypeName_Member" and images use "TypeName_Member_Image". A failed
 * lookup falls back to the member name or the number, or to null for images.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using ZalraVia.ImageAndByteManipulation;
using static ZalraVia.CommonMethods;
using ZalraVia.Conversions;

namespace ZalraVia.EnumAndResourceHelper
{
    public static class Extensions
    {
        /// <summary>
        /// Null type gives an empty list; names follow Enum.GetNames order.
        /// </summary>
        public static IEnumerable<string> ToStringListForEnum(this Type type, System.Resources.ResourceManager resource = null)
        {
            var res = new List<string>();
            if (type == null) return res;
            var vals = Enum.GetNames(type);
            foreach (var item in vals)
                res.Add(ToStringForEnumKeyStr(item, type, resource));
            return res;
        }

        public static IEnumerable<EnumListStruct> ToEnumListStruct(this Type type, System.Resources.ResourceManager resource = null, Dictionary<int, int> images = null)
        {
            var ret = new List<EnumListStruct>();
            if (type == null) return ret;
            var vals = Enum.GetValues(type);
            // Unboxing to int needs the enum's underlying type to be int; any other underlying
            // type throws InvalidCastException.
            foreach (int item in vals)
                ret.Add(new EnumListStruct
                {
                    Id = item,
                    Name = ToStringForEnumKeyInt(item, type, resource),
                    ImageId = images == null ? -1 : (images.ContainsKey(item) ? images[item] : -1)
                });
            return ret;
        }

        public static Dictionary<int, SKImage> ToEnumImageListStruct(this Type type, System.Resources.ResourceManager resource = null)
        {
            // Unlike the list methods, a null type returns null here rather than an empty result.
            if (type == null) return null;

            var ret = new Dictionary<int, SKImage>();
            var vals = Enum.GetValues(type);
            foreach (int item in vals)
                ret.Add(item, ToImageForEnumKeyInt(item, type, resource));
            return ret;
        }

        public static SKImage ToImageForEnumKeyInt(this int keyInt, Type type, System.Resources.ResourceManager resource)
        {
            try
            {
                // Any exception, including from a null resource or a missing entry, is caught and
                // gives null.
                return ToImageForEnumKeyStr(Enum.GetName(type, keyInt), type, resource);
            }
            catch
            {
                return null;
            }
        }

        public static SKImage ToImageForEnumKeyStr(this string enumName, Type type, System.Resources.ResourceManager resource)
        {
            if (enumName == null || enumName == "") return null;

            // For type Color and member Red the key is "Color_Red_Image".
            var imgName = (type.Name + "_" + enumName + "_Image").ToString();
            return resource.GetObject(imgName).ToImage();
        }

        public static EnumListStruct ToEnumStructList(this int enumId, Type type, System.Resources.ResourceManager resource = null)
        {
            if (type == null) return new EnumListStruct();
            return new EnumListStruct
            {
                Id = enumId,
                Name = enumId.ToStringForEnumKeyInt(type, resource)
            };
        }

        public static string ToStringForEnumKeyInt(this int keyInt, Type type, System.Resources.ResourceManager resource)
        {
            try
            {
                // Enum.GetName returns null for a value with no member, and that null is passed
                // on; the numeric text is used only when an exception is thrown.
                return ToStringForEnumKeyStr(Enum.GetName(type, keyInt), type, resource);
            }
            catch
            {
                return keyInt.ToString();
            }
        }

        public static string ToStringForEnumKeyStr(this string enumName, Type type, System.Resources.ResourceManager resource)
        {
            if (enumName == null || enumName == "") return enumName;
            // Looks up "TypeName_Member", then removes every occurrence of "TypeName_" from the
            // result. If the lookup hands back the key itself, "Color_Red" becomes "Red".
            return (type.Name + "_" + enumName).ToString(resource, true).Replace(type.Name + "_", "").ToString(enumName, "");
        }

        public static string ToUserControlTitle(this Type type, System.Resources.ResourceManager resource = null)
        {
            // Both a missing resource and an empty resource string fall back to the bare type
            // name.
            var retName = resource == null ? "" : resource.GetString(type.Name);
            return !string.IsNullOrEmpty(retName) ? retName : type.Name;
        }
    }
}
