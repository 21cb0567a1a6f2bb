// Stand-in for DevExpress WinForms 22.2 (the rich edit document model's RTF and HTML import/export):
// RTF to HTML is handed on to RtfPipe; HTML to RTF is written here for the tags RtfPipe and mail
// merge produce (paragraphs, line breaks, bold, italic, underline, colour, size, links, lists,
// table cells and embedded images).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// Converts between RTF and HTML: RtfToHtml hands RTF to RtfPipe, while HtmlToRtf splits the
    /// HTML with one regex into comments, tags and text runs, dropping what lies inside head,
    /// style, script and title. A stack of Format entries tracks open tags, each pushed entry
    /// copying its parent's bold, italic, underline, colour and size. Text becomes an RTF group
    /// with the top entry's codes; whitespace is collapsed, and a leading space is kept only after
    /// text on the same line. A closing tag pops up to its matching open tag and is ignored when
    /// none is open. Block tags end a paragraph only when the line already has text. Links and
    /// data-URI images become RTF fields and hex pict groups. Style colours enter the colour table
    /// in order of first use, numbered from 1 because slot 0 is the default. Sizes are in
    /// half-points, so both 12pt and 16px give \fs24.
    /// </summary>
    internal static class HtmlRtfConverter
    {
        static readonly Regex Token = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|([^<]+)", RegexOptions.Singleline);
        static readonly Regex Attribute = new Regex(@"([a-zA-Z\-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");
        static readonly Regex DataUri = new Regex(@"^data:image/(png|jpeg|jpg);base64,(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly HashSet<string> VoidTags = new HashSet<string> { "br", "img", "meta", "link", "hr", "input" };
        static readonly HashSet<string> BlockTags = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "tr", "table", "ul", "ol" };
        static readonly HashSet<string> SkippedTags = new HashSet<string> { "head", "style", "script", "title" };

        public static string RtfToHtml(string rtf)
        {
            return string.IsNullOrEmpty(rtf) ? "" : RtfPipe.Rtf.ToHtml(rtf);
        }

        /// <summary>The inner HTML of the body element, or the whole text when it has none.</summary>
        public static string GetBody(string html)
        {
            if (html == null)
                return "";
            var match = Regex.Match(html, @"<body[^>]*>(.*?)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : html;
        }

        class Format
        {
            public string Tag;
            public bool Bold, Italic, Underline;
            public int Color, HalfPoints;
            public bool IsLink;

            public Format Child(string tag) => new Format { Tag = tag, Bold = Bold, Italic = Italic, Underline = Underline, Color = Color, HalfPoints = HalfPoints };
        }

        public static string HtmlToRtf(string html)
        {
            var colors = new List<string>();
            var body = new StringBuilder();
            var stack = new Stack<Format>();
            stack.Push(new Format { Tag = "", HalfPoints = 24 });
            bool lineHasText = false, pendingSpace = false;
            int skipDepth = 0;

            foreach (Match m in Token.Matches(html ?? ""))
            {
                if (m.Value.StartsWith("<!--"))
                    continue;
                if (m.Groups[4].Success)
                {
                    if (skipDepth > 0)
                        continue;
                    string text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[4].Value, @"\s+", " "));
                    if (text.StartsWith(" "))
                    {
                        pendingSpace |= lineHasText;
                        text = text.TrimStart(' ');
                    }
                    if (text.Length == 0)
                        continue;
                    bool endsWithSpace = text.EndsWith(" ");
                    text = text.TrimEnd(' ');
                    var f = stack.Peek();
                    body.Append('{');
                    if (f.Bold) body.Append(@"\b");
                    if (f.Italic) body.Append(@"\i");
                    if (f.Underline) body.Append(@"\ul");
                    if (f.Color > 0) body.Append(@"\cf").Append(f.Color);
                    body.Append(@"\fs").Append(f.HalfPoints).Append(' ');
                    body.Append(Escape((pendingSpace ? " " : "") + text)).Append('}');
                    lineHasText = true;
                    pendingSpace = endsWithSpace;
                    continue;
                }

                bool closing = m.Groups[1].Value == "/";
                string tag = m.Groups[2].Value.ToLowerInvariant();
                var attributes = ParseAttributes(m.Groups[3].Value);

                if (SkippedTags.Contains(tag))
                {
                    skipDepth += closing ? -1 : 1;
                    skipDepth = Math.Max(0, skipDepth);
                    continue;
                }
                if (skipDepth > 0)
                    continue;

                if (closing)
                {
                    if (!HasOpen(stack, tag))
                        continue;
                    while (stack.Count > 1)
                    {
                        var popped = stack.Pop();
                        if (popped.IsLink)
                            body.Append("}}");
                        if (popped.Tag == tag)
                            break;
                    }
                    if (tag == "td" || tag == "th")
                        body.Append(@"\tab ");
                    if (BlockTags.Contains(tag) && lineHasText)
                    {
                        body.Append(@"\par" + Environment.NewLine);
                        lineHasText = pendingSpace = false;
                    }
                    continue;
                }

                switch (tag)
                {
                    case "br":
                        body.Append(@"\line ");
                        pendingSpace = false;
                        continue;
                    case "img":
                        AppendPicture(body, attributes);
                        lineHasText = true;
                        continue;
                }
                if (VoidTags.Contains(tag))
                    continue;

                if (BlockTags.Contains(tag) && lineHasText)
                {
                    body.Append(@"\par" + Environment.NewLine);
                    lineHasText = pendingSpace = false;
                }

                var format = stack.Peek().Child(tag);
                switch (tag)
                {
                    case "b": case "strong": format.Bold = true; break;
                    case "i": case "em": format.Italic = true; break;
                    case "u": format.Underline = true; break;
                    case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                        format.Bold = true;
                        format.HalfPoints = new[] { 48, 36, 28, 24, 20, 16 }[tag[1] - '1'];
                        break;
                    case "li":
                        body.Append(@"\u8226? ");
                        lineHasText = true;
                        break;
                    case "a":
                        if (attributes.TryGetValue("href", out var href))
                        {
                            body.Append(@"{\field{\*\fldinst HYPERLINK """).Append(Escape(href)).Append(@"""}{\fldrslt ");
                            format.IsLink = true;
                            format.Underline = true;
                        }
                        break;
                }
                if (attributes.TryGetValue("style", out var style))
                    ApplyStyle(format, style, colors);
                stack.Push(format);
            }

            while (stack.Count > 1)
                if (stack.Pop().IsLink)
                    body.Append("}}");

            var rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}");
            rtf.Append(@"{\colortbl ;");
            foreach (var color in colors)
                rtf.Append(@"\red").Append(Convert.ToInt32(color.Substring(0, 2), 16))
                   .Append(@"\green").Append(Convert.ToInt32(color.Substring(2, 2), 16))
                   .Append(@"\blue").Append(Convert.ToInt32(color.Substring(4, 2), 16)).Append(';');
            rtf.Append('}').Append(Environment.NewLine);
            rtf.Append(@"\pard\f0 ").Append(body).Append('}');
            return rtf.ToString();
        }

        static bool HasOpen(Stack<Format> stack, string tag)
        {
            foreach (var f in stack)
                if (f.Tag == tag)
                    return true;
            return false;
        }

        static Dictionary<string, string> ParseAttributes(string text)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match a in Attribute.Matches(text))
            {
                string value = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
                result[a.Groups[1].Value] = WebUtility.HtmlDecode(value);
            }
            return result;
        }

        static void ApplyStyle(Format format, string style, List<string> colors)
        {
            foreach (var part in style.Split(';'))
            {
                int colon = part.IndexOf(':');
                if (colon < 0)
                    continue;
                string name = part.Substring(0, colon).Trim().ToLowerInvariant();
                string value = part.Substring(colon + 1).Trim().ToLowerInvariant();
                switch (name)
                {
                    case "font-weight":
                        format.Bold = value == "bold" || value == "bolder" || (int.TryParse(value, out int weight) && weight >= 600);
                        break;
                    case "font-style":
                        format.Italic = value == "italic" || value == "oblique";
                        break;
                    case "text-decoration":
                        format.Underline = value.Contains("underline");
                        break;
                    case "color":
                        if (value.StartsWith("#") && value.Length == 7)
                        {
                            string hex = value.Substring(1).ToUpperInvariant();
                            int index = colors.IndexOf(hex);
                            if (index < 0)
                            {
                                colors.Add(hex);
                                index = colors.Count - 1;
                            }
                            format.Color = index + 1;
                        }
                        break;
                    case "font-size":
                        if (value.EndsWith("pt") && float.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out float points))
                            format.HalfPoints = (int)Math.Round(points * 2);
                        else if (value.EndsWith("px") && float.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out float pixels))
                            format.HalfPoints = (int)Math.Round(pixels * 1.5);
                        break;
                }
            }
        }

        static void AppendPicture(StringBuilder body, Dictionary<string, string> attributes)
        {
            if (!attributes.TryGetValue("src", out var src))
                return;
            var match = DataUri.Match(src);
            if (!match.Success)
                return;
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(match.Groups[2].Value);
            }
            catch (FormatException)
            {
                return;
            }
            body.Append(@"{\pict").Append(match.Groups[1].Value.ToLowerInvariant() == "png" ? @"\pngblip" : @"\jpegblip");
            if (attributes.TryGetValue("width", out var width) && int.TryParse(width, out int w))
                body.Append(@"\picw").Append(w).Append(@"\picwgoal").Append(w * 15);
            if (attributes.TryGetValue("height", out var height) && int.TryParse(height, out int h))
                body.Append(@"\pich").Append(h).Append(@"\pichgoal").Append(h * 15);
            body.Append(' ');
            foreach (var b in bytes)
                body.Append(b.ToString("x2"));
            body.Append('}');
        }

        internal static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append('\\').Append(c);
                else if (c > 127)
                    sb.Append(@"\u").Append((int)(short)c).Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
