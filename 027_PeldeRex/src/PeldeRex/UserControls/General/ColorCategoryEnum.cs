/*
 * Color categories with explicit values; ForArticle members are not contiguous, 0 to 5 then 18 and
 * 19, with the Calc members 6 to 17 between them.
 */
namespace PeldeRex.UserControls.General
{
    public enum ColorCategoryEnum
    {
        /// <summary>
        /// None is -1, so default(ColorCategoryEnum) is ForArticle_DarkBlue (0), not None.
        /// </summary>
        None = -1,
        ForArticle_DarkBlue = 0,
        ForArticle_Purple = 1,
        ForArticle_Blue = 2,
        ForArticle_Yellow = 3,
        ForArticle_Pink = 4,
        ForArticle_DarkOrange = 5,
        Calc_DarkSormei = 6,
        Calc_LightSormei = 7,
        Calc_LighterSormei = 8,
        Calc_Blue = 9,
        Calc_DarkBlue = 10,
        Calc_Green = 11,
        Calc_White = 12,
        Calc_Jigar = 13,
        Calc_Gray = 14,
        Calc_LightGray = 15,
        Calc_Transparent = 16,
        Calc_TransparentWithBorder = 17,
        ForArticle_Orange = 18,
        ForArticle_DarkGray = 19
    }
}
