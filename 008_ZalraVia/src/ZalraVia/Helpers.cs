/*
 * Adds lookup and bulk-update members to the nested EmojiObjCollection, which wraps a private list
 * of EmojiObj. The constructor creates an empty list and then calls Initialize. Lookups by id or
 * code return the first match, or null if none matches. Category queries build a new list on each
 * call. The bulk setters change Favorite or Visible on the objects in those lists. Because
 * assigning a property through a foreach variable only compiles for reference types, these objects
 * are the same ones the collection holds, so the changes show in every later query.
 */
using SkiaSharp;
using System.Buffers.Binary;
using System.Data;
using System.Text.Json;
using System.Web;
using System.ComponentModel;

namespace ZalraVia
{
    public static partial class Helpers
    {

        public partial class EmojiObjCollection
        {
            /// <summary>
            /// 根据ID快速查找表情
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
            public EmojiObj this[int id] => emojiList.FirstOrDefault(e => e.Id == id);
            /// <summary>
            /// 获取所有可见的表情对象集合
            /// </summary>
            public List<EmojiObj> VisibleEmojiList => emojiList?.Where(e => e.Visible)?.ToList() ?? new List<EmojiObj>();

            /// <summary>
            /// 根据ID查找表情对象
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
            public EmojiObj GetEmojiById(int id) => emojiList.FirstOrDefault(e => e.Id == id);

            /// <summary>
            /// 根据表情代码查找表情对象
            /// </summary>
            /// <param name="code"></param>
            /// <returns></returns>
            public EmojiObj GetEmojiByCode(string code) => emojiList.FirstOrDefault(e => e.Code.Equals(code, StringComparison.OrdinalIgnoreCase));

            /// <summary>
            /// 根据表情大类查找表情对象集合
            /// </summary>
            /// <param name="category"></param>
            /// <returns></returns>
            public List<EmojiObj> GetEmojisByCategory(EmojiCategoryEnum category) => emojiList.Where(e => e.Category.Equals(category)).ToList();

            /// <summary>
            /// 根据表情大类和小类查找表情对象集合
            /// </summary>
            /// <param name="category"></param>
            /// <param name="subCategory"></param>
            /// <returns></returns>
            public List<EmojiObj> GetEmojisByCategoryAndSubCategory(EmojiCategoryEnum category, EmojiSubCategoryEnum subCategory) => emojiList.Where(e => e.Category.Equals(category)
                            && e.SubCategory == subCategory.ToString()).ToList();

            /// <summary>
            /// 批量修改表情大类的收藏状态
            /// </summary>
            /// <param name="category"></param>
            /// <param name="isFavorite"></param>
            public void ChangeFavoriteStatusByCategory(EmojiCategoryEnum category, bool isFavorite)
            {
                // Matches Category with Equals and returns a fresh list; if no emoji has this
                // category, the loop does nothing.
                var emojisToChange = GetEmojisByCategory(category);
                foreach (var emoji in emojisToChange)
                {
                    // Sets the flag on the shared EmojiObj, so GetEmojiById and the other lookups
                    // see the new value afterwards.
                    emoji.Favorite = isFavorite;
                }
            }

            /// <summary>
            /// 批量修改表情大类和小类的收藏状态
            /// </summary>
            /// <param name="category"></param>
            /// <param name="subCategory"></param>
            /// <param name="isFavorite"></param>
            public void ChangeFavoriteStatusByCategoryAndSubCategory(EmojiCategoryEnum category, EmojiSubCategoryEnum subCategory, bool isFavorite)
            {
                // The subcategory test compares the stored SubCategory string with the enum
                // member's name from ToString, using exact, case-sensitive string equality.
                var emojisToChange = GetEmojisByCategoryAndSubCategory(category, subCategory);
                foreach (var emoji in emojisToChange)
                {
                    emoji.Favorite = isFavorite;
                }
            }

            /// <summary>
            /// 批量修改表情大类的可见状态
            /// </summary>
            /// <param name="category"></param>
            /// <param name="isVisible"></param>
            public void ChangeVisibilityStatusByCategory(EmojiCategoryEnum category, bool isVisible)
            {
                // Hiding or showing a category here changes which emojis VisibleEmojiList returns,
                // since it filters on Visible at each access.
                var emojisToChange = GetEmojisByCategory(category);
                foreach (var emoji in emojisToChange)
                {
                    emoji.Visible = isVisible;
                }
            }

            /// <summary>
            /// 批量修改表情大类和小类的可见状态
            /// </summary>
            /// <param name="category"></param>
            /// <param name="subCategory"></param>
            /// <param name="isVisible"></param>
            public void ChangeVisibilityStatusByCategoryAndSubCategory(EmojiCategoryEnum category, EmojiSubCategoryEnum subCategory, bool isVisible)
            {
                // Only emojis matching both the category and the subcategory name are changed;
                // emojis in other subcategories of the same category keep their visibility.
                var emojisToChange = GetEmojisByCategoryAndSubCategory(category, subCategory);
                foreach (var emoji in emojisToChange)
                {
                    emoji.Visible = isVisible;
                }
            }

            /// <summary>
            /// Starts as null. VisibleEmojiList guards against null with a null-conditional, but
            /// the other members dereference the list directly.
            /// </summary>
            private List<EmojiObj> emojiList = null;

            /// <summary>
            /// 初始化表情库数据
            /// </summary>
            public EmojiObjCollection()
            {
                // The list must exist before Initialize runs, so any member Initialize calls sees
                // an empty list rather than null.
                emojiList = new List<EmojiObj>();
                Initialize();
            }
        }
    }
}
