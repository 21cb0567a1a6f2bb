/*
 * Models a small emoji catalogue. Two enums name the top-level categories and the finer
 * subcategories. EmojiObj holds one emoji: its code, glyph, category, subcategory text,
 * description, and visible and favorite flags. EmojiObjCollection's private Initialize appends ten
 * fixed entries to the collection's emojiList. Each entry takes its category as an
 * EmojiCategoryEnum value but its subcategory as an EmojiSubCategoryEnum member name obtained with
 * nameof, so the subcategory enum serves as a list of allowed strings rather than as a stored
 * value.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SkiaSharp;
namespace ZalraVia
{
    /// <summary>
    /// Self Coded Helper Extensions.
    /// </summary>
    public static partial class Helpers
    {
        #region Emoji <---

        /// <summary>
        /// Members take implicit values from 0 in declared order, so Face is 0, Cat is 1 and Flag,
        /// the 52nd member, is 51. Inserting or reordering members shifts every later number and
        /// changes the meaning of any category already kept as an integer.
        /// </summary>
        public enum EmojiCategoryEnum
        {
            Face,
            Cat,
            Monkey,
            Emotion,
            Hand,
            Hands,
            Body,
            Person,
            Family,
            Hair,
            Animal,
            Plant,
            Food,
            Drink,
            Dishware,
            Place,
            Transport,
            Hotel,
            Time,
            Weather,
            Activities,
            Award,
            Sport,
            Game,
            Arts,
            Clothing,
            Sound,
            Music,
            Musical,
            Phone,
            Computer,
            Video,
            Book,
            Money,
            Mail,
            Writing,
            Office,
            Lock,
            Tool,
            Science,
            Medical,
            Household,
            Other,
            Warning,
            Arrow,
            Religion,
            Zodiac,
            Symbol,
            Keycap,
            Alphanum,
            Geometric,
            Flag
        }
        /// <summary>
        /// Only member names matter where the catalogue uses this enum:
        /// nameof(EmojiSubCategoryEnum.C0_face_smiling) yields the string "C0_face_smiling", so
        /// renaming a member changes the text stored in EmojiObj.SubCategory. Near-identical names
        /// such as C0_hand_fingers_partial and C1_hand_fingers_partial, or C3_game and C5_game, are
        /// distinct members.
        /// </summary>
        public enum EmojiSubCategoryEnum
        {
            C0_face_neutral_skeptical,
            C0_heart,
            C0_face_hat,
            C0_face_sleepy,
            C0_face_affection,
            C0_face_negative,
            C0_face_unwell,
            C0_face_concerned,
            C0_face_hand,
            C0_face_smiling,
            C0_face_costume,
            C0_face_surprised,
            C0_face_tongue,
            C0_cat_face,
            C0_hand_fingers_open,
            C0_hand_fingers_closed,
            C0_hand_fingers_partial,
            C1_person_role,
            C1_hand_fingers_partial,
            C1_person_gesture,
            C1_person_sport,
            C1_person_activity,
            C1_hair_style,
            C1_body_parts,
            C1_person_fantasy,
            C1_person,
            C2_plant_flower,
            C2_animal_marine,
            C2_animal_mammal,
            C2_animal_bug,
            C2_animal_bird,
            C2_animal_reptile,
            C2_plant_other,
            C3_musical_instrument,
            C3_clothing,
            C3_science,
            C3_tool,
            C3_travel_place,
            C3_game,
            C4_drink,
            C4_food_prepared,
            C4_food_fruit,
            C4_dishware,
            C4_food_vegetable,
            C4_food_ingredient,
            C4_food_marine,
            C4_food_sweet,
            C5_sport,
            C5_award_medal,
            C5_event,
            C5_game,
            C6_transport_ground,
            C7_country_flag
        }
        public class EmojiObj
        {
            /// <summary>
            /// The empty-string initializers run before the constructor body, which then overwrites
            /// Code and Emoji with its arguments, so they stay empty only if an empty string is
            /// passed. Description and SubCategory have no initializer and take whatever is passed,
            /// null included.
            /// </summary>
            public string Code { get; set; } = "";
            public string Emoji { get; set; } = "";


            /// <summary>
            /// Arguments are positional and emoji comes third, after code, so in the catalogue the
            /// snake_case name precedes the glyph escape.
            /// </summary>
            public EmojiObj(int id, string code, string emoji, EmojiCategoryEnum category, string subCategory, string description, bool visible, bool favorite)
            {
                Id = id;
                Code = code;
                Category = category;
                SubCategory = subCategory;
                Description = description;
                Visible = visible;
                Favorite = favorite;
                Emoji = emoji;
            }

            public string Description { get; set; }
            public int Id { get; set; }
            public EmojiCategoryEnum Category { get; set; }
            /// <summary>
            /// Kept as a string rather than the enum, so any text is accepted; the catalogue passes
            /// EmojiSubCategoryEnum member names.
            /// </summary>
            public string SubCategory { get; set; }
            public bool Visible { get; set; }
            public bool Favorite { get; set; }
        }
        public partial class EmojiObjCollection
        {
            /// <summary>
            /// Fills the catalogue; ids are the positions, codes the emoji names.
            /// </summary>
            private void Initialize()
            {
                emojiList.AddRange(new[]
                {
                    new EmojiObj(1, "grinning_face", "\U0001F600", EmojiCategoryEnum.Face, nameof(EmojiSubCategoryEnum.C0_face_smiling), "grinning face", true, false),
                    new EmojiObj(2, "red_heart", "\u2764", EmojiCategoryEnum.Emotion, nameof(EmojiSubCategoryEnum.C0_heart), "red heart", true, false),
                    new EmojiObj(3, "grinning_cat", "\U0001F63A", EmojiCategoryEnum.Cat, nameof(EmojiSubCategoryEnum.C0_cat_face), "grinning cat", true, false),
                    new EmojiObj(4, "waving_hand", "\U0001F44B", EmojiCategoryEnum.Hand, nameof(EmojiSubCategoryEnum.C0_hand_fingers_open), "waving hand", true, false),
                    new EmojiObj(5, "rose", "\U0001F339", EmojiCategoryEnum.Plant, nameof(EmojiSubCategoryEnum.C2_plant_flower), "rose", true, false),
                    new EmojiObj(6, "dog_face", "\U0001F436", EmojiCategoryEnum.Animal, nameof(EmojiSubCategoryEnum.C2_animal_mammal), "dog face", true, false),
                    new EmojiObj(7, "hot_beverage", "\u2615", EmojiCategoryEnum.Drink, nameof(EmojiSubCategoryEnum.C4_drink), "hot beverage", true, false),
                    new EmojiObj(8, "pizza", "\U0001F355", EmojiCategoryEnum.Food, nameof(EmojiSubCategoryEnum.C4_food_prepared), "pizza", true, false),
                    new EmojiObj(9, "soccer_ball", "\u26BD", EmojiCategoryEnum.Sport, nameof(EmojiSubCategoryEnum.C5_sport), "soccer ball", true, false),
                    new EmojiObj(10, "automobile", "\U0001F697", EmojiCategoryEnum.Transport, nameof(EmojiSubCategoryEnum.C6_transport_ground), "automobile", true, false),
                });
            }
        }
        #endregion
    }
}
