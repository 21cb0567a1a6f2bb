// Stand-in for DevExpress WinForms 22.2 (DevExpress.Skins, DevExpress.LookAndFeel): one plain skin that keeps system colours.
using System.Drawing;
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    /// <summary>Something that names the skin its controls are drawn with.</summary>
    public interface ISkinProvider
    {
        string SkinName { get; }
    }

    /// <summary>A skin's colours; this stand-in has the one plain skin, whose colours are the system colours.</summary>
    public class Skin : ISkinProvider
    {
        internal Skin(string name) { SkinName = name; }

        public string SkinName { get; }
    }

    public static class SkinProviderExtensions
    {
        /// <summary>The colour a skin draws for <paramref name="color"/>; the plain skin keeps system colours as they are.</summary>
        public static Color TranslateColor(this ISkinProvider provider, Color color) => color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
    }

    public static class ChartSkins
    {
        public static Skin GetSkin(ISkinProvider provider) => new Skin(provider?.SkinName ?? UserLookAndFeel.Default.SkinName);
    }
}

namespace DevExpress.LookAndFeel
{
    using DevExpress.Skins;

    public class UserLookAndFeel : ISkinProvider
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName => "Plain";
    }

    public static class DXSkinColors
    {
        public static class FillColors
        {
            public static Color Primary => SystemColors.Highlight;
        }
    }
}
