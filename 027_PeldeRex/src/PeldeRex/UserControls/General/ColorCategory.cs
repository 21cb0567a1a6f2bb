/*
 * Holds a set of background, foreground and border colors plus a font for styling a control, and
 * maps each ColorCategoryEnum value to a preset of them. GetColor builds a new ColorCategory on
 * every call, parsing hex strings with ColorTranslator.FromHtml and attaching a freshly created
 * 9-point Tahoma font. Values without their own case fall back to the Calc_DarkBlue preset. The
 * constructor derives BorderColor from the background, so a border differs only when a caller
 * assigns it afterwards.
 */
using DevExpress.Drawing;
using System.Drawing;

namespace PeldeRex.UserControls.General
{
    /// <summary>
    /// Every property has a public setter, so a preset returned by GetColor can be adjusted by its
    /// caller without affecting later calls, which each build their own instance.
    /// </summary>
    public class ColorCategory
    {
        public  Color BackColor { get; set; }
        public Color ClickedBackColor { get; set; }
        public  Color ForeColor { get; set; }
        /// <summary>
        /// Among the presets below, only Calc_TransparentWithBorder sets this to something other
        /// than Color.Transparent.
        /// </summary>
        public Color SecondBackColor { get; set; }
        /// <summary>
        /// Not a constructor parameter; it starts as the background color and changes only through
        /// this setter.
        /// </summary>
        public Color BorderColor { get; set; }
        public  Font TextFont { get; set; }

        /// <summary>
        /// Argument order is back, clicked, fore, second back, font, and every preset in GetColor
        /// follows it.
        /// </summary>
        public ColorCategory(Color backColor, Color clickedBackColor, Color foreColor, Color secondBackColor, Font font)
        {
            this.BackColor = backColor;
            this.ForeColor = foreColor;
            this.ClickedBackColor = clickedBackColor;
            this.SecondBackColor = secondBackColor;
            this.TextFont = font;
            // The border copies the background, so it blends in by default; for ForArticle_Blue
            // both BackColor and BorderColor become #297FBE.
            this.BorderColor = backColor;
        }

        public static ColorCategory GetColor(ColorCategoryEnum cc)
        {
            // Font(string, float) measures size in points by default. Every case in one call
            // shares this single instance, and each call creates a new one.
            Font defaultFont_9 = new Font("Tahoma", 9.0f);
            switch (cc)
            {
                // aritcle colors

                case ColorCategoryEnum.ForArticle_DarkOrange:
                    // The first hex string becomes BackColor and the second ClickedBackColor.
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#DA5000"),
                        ColorTranslator.FromHtml("#7C3409"),
                        Color.White, Color.Transparent,  defaultFont_9);
                case ColorCategoryEnum.ForArticle_Pink:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#F37E86"),
                        ColorTranslator.FromHtml("#A6545A"),
                        Color.Black, Color.Transparent,  defaultFont_9);
                case ColorCategoryEnum.ForArticle_Blue:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#297FBE"),
                        ColorTranslator.FromHtml("#133F5E"),
                        Color.White, Color.Transparent, defaultFont_9);
                case ColorCategoryEnum.ForArticle_Yellow:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#F3C513"),
                        ColorTranslator.FromHtml("#80690C"),
                        Color.Black, Color.Transparent, defaultFont_9);
                case ColorCategoryEnum.ForArticle_Purple:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#8F46AE"),
                        ColorTranslator.FromHtml("#3C1D49"),
                        Color.White, Color.Transparent, defaultFont_9);
                case ColorCategoryEnum.ForArticle_DarkBlue:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#2D4757"),
                        ColorTranslator.FromHtml("#6BA7CD"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.ForArticle_Orange:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#cd853f"),
                        ColorTranslator.FromHtml("#ba6b1f"),
                        Color.White, Color.Transparent, defaultFont_9);

                // BackColor and ClickedBackColor are the same value here, so a click does not
                // change the background.
                case ColorCategoryEnum.ForArticle_DarkGray:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#404040"),
                        ColorTranslator.FromHtml("#404040"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_DarkSormei:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#1B2628"),
                        ColorTranslator.FromHtml("#88C4CF"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_LightSormei:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#37475E"),
                        ColorTranslator.FromHtml("#6E8EBE"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_LighterSormei:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#506987"),
                        ColorTranslator.FromHtml("#1B2634"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_Blue:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#277EB9"),
                        ColorTranslator.FromHtml("#0D2E45"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_DarkBlue:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#153044"),
                        ColorTranslator.FromHtml("#306D9C"),
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_Green:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#28AF61"),
                        ColorTranslator.FromHtml("#124B2A"),
                        Color.White, Color.Transparent, defaultFont_9);

                // Uses named system colors rather than hex strings, with black text.
                case ColorCategoryEnum.Calc_White:
                    return new ColorCategory(
                        Color.White,
                        Color.LightGray,
                        Color.Black, Color.Transparent, defaultFont_9);
                case ColorCategoryEnum.Calc_Jigar:
                    return new ColorCategory(
                        ColorTranslator.FromHtml("#2C0002"),
                        ColorTranslator.FromHtml("#870309"),
                        Color.White, Color.Transparent, defaultFont_9);

                // As with ForArticle_DarkGray, the clicked color equals the normal background.
                case ColorCategoryEnum.Calc_Gray:
                    return new ColorCategory(
                        Color.DarkGray,
                        Color.DarkGray,
                        Color.White, Color.Transparent, defaultFont_9);

                case ColorCategoryEnum.Calc_LightGray:
                    return new ColorCategory(
                        Color.LightGray,
                        Color.LightGray,
                        Color.Black, Color.Transparent, defaultFont_9);

                // BackColor, ClickedBackColor, SecondBackColor and the derived BorderColor are all
                // transparent, so only the black text shows.
                case ColorCategoryEnum.Calc_Transparent:
                    return new ColorCategory(
                        Color.Transparent,
                        Color.Transparent,
                        Color.Black, Color.Transparent, defaultFont_9);

                // Identical to Calc_Transparent except that SecondBackColor is DarkGray;
                // BorderColor is still Transparent because it copies the background.
                case ColorCategoryEnum.Calc_TransparentWithBorder:
                    return new ColorCategory(
                        Color.Transparent,
                        Color.Transparent,
                        Color.Black, Color.DarkGray, defaultFont_9);

                // Any value not listed above, including an integer cast to the enum with no named
                // member, lands here.
                default:
                    // The recursion goes only one level deep because Calc_DarkBlue has its own
                    // case; that inner call also creates its own Font.
                    return GetColor(ColorCategoryEnum.Calc_DarkBlue);
            }
        }
    }
}
