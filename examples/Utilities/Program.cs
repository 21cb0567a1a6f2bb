/*
 * Command-line dispatcher for a set of utility jobs. The first argument chooses the job, and a
 * when-guard checks its argument count: exact for most jobs, at least three for the two R jobs.
 * Anything else prints Usage and returns 2. Main turns I/O, format and database exceptions into a
 * message and exit code 1; any other exception propagates. The image job writes three derived
 * files, and Save reports each one.
 */
using System.Data.Common;
using System.Resources;
using EltaVik;
using EltaVik.Entities.AddressEntities;
using EltaVik.Tokens;
using MeldeLor;
using SkiaSharp;
using SolreZo;
using VelvaTor;
using ZalraVia.EncryptionHelper;
using ZalraVia.ImageAndByteManipulation;

namespace Utilities;

/// <summary>
/// Runs the utility jobs of EltaVik, ZalraVia, SolreZo, MeldeLor and VelvaTor on what is given on the command line.
/// </summary>
public static class Program
{
    const string Usage = """
        Usage:
          merge <template file> <name> <e-mail>   fill <<Recipient_Name>>, <<Recipient_Email>> and the
                                                  <<CommonMergeFields_...>> fields (HTML when the file ends in .html)
          encode <text>                           encode the text, then decode it again
          image <image file> <output folder> <max size>
                                                  load with orientation fixed, resize to fit, make a thumbnail
          diff <folder A> <folder B>              compare two folders
          r <Rscript> <script file> [args]        run an R script by file (a copy of it: the runner deletes the file it runs)
          r-text <Rscript> <R code> [args]        run R code given as text
          countries <sqlite file>                 print the rows of its table AddressCountry
        """;

    /// <summary>
    /// The MergeField attributes put Name and Email in the "Recipient" group, which the usage text
    /// lists as &lt;&lt;Recipient_Name&gt;&gt; and &lt;&lt;Recipient_Email&gt;&gt;.
    /// </summary>
    public class Recipient
    {
        [MergeField("Name", "Recipient")]
        public string Name { get; set; } = "";

        [MergeField("Email", "Recipient")]
        public string Email { get; set; } = "";
    }

    /// <summary>
    /// Exit codes: 0 when the job ran, 1 for a caught I/O, format or database error or a non-image
    /// file, 2 for bad arguments.
    /// </summary>
    public static int Main(string[] args)
    {
        try
        {
            return Run(args);
        }
        catch (Exception ex) when (ex is IOException or FormatException or DbException)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    static int Run(string[] args)
    {
        // FirstOrDefault gives null for an empty argument list, which reaches the default case.
        switch (args.FirstOrDefault())
        {
            // A known job name with the wrong argument count also falls through to the usage text.
            case "merge" when args.Length == 4:
                // Tokens come from the Recipient built from the command line plus
                // CommonMergeFields. The resource manager is taken from the assembly that defines
                // MergeFieldAttribute.
                var tokens = new MergeFieldTokenCollection(
                    [new Recipient { Name = args[2], Email = args[3] }, new CommonMergeFields()],
                    new ResourceManager("EltaVik.Properties.Resources", typeof(MergeFieldAttribute).Assembly),
                    false);
                string template = File.ReadAllText(args[1]);
                // Chooses HTML or plain merging by a case-insensitive ".html" suffix, so
                // "Offer.HTML" is merged as HTML.
                Console.WriteLine(args[1].EndsWith(".html", StringComparison.OrdinalIgnoreCase)
                    ? tokens.ApplyMergeFieldsToHTMLTextAndReturnHTML(template)
                    : tokens.ApplyMergeFieldsToPlainTextAndReturnPlainText(template));
                return 0;

            case "encode" when args.Length == 2:
                // Prints the encoded text and its decoding, so the round trip can be compared with
                // the input.
                string encoded = args[1].Encode();
                Console.WriteLine($"encoded: {encoded}");
                Console.WriteLine($"decoded: {encoded.Decode()}");
                return 0;

            case "image" when args.Length == 4:
                // float.Parse follows the current culture. A value that does not parse throws
                // FormatException, which Main turns into exit code 1.
                return Image(args[1], args[2], float.Parse(args[3]));

            case "diff" when args.Length == 3:
                FolderDiffTool.PrintResult(FolderDiffTool.CompareFolders(args[1], args[2]));
                return 0;

            case "r" when args.Length >= 3:
                // Runs a uniquely named temp copy that keeps the extension, so the runner deletes
                // the copy and not the given file.
                string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(args[2]));
                File.Copy(args[2], copy);
                // Arguments after the script are joined with single spaces, so an argument that
                // contains spaces loses its boundaries.
                Console.Write(RStreams.RunRScriptByFilePath(args[1], copy, string.Join(" ", args.Skip(3))));
                return 0;

            case "r-text" when args.Length >= 3:
                Console.Write(RStreams.RunScriptByScript(args[1], args[2], string.Join(" ", args.Skip(3))));
                return 0;

            case "countries" when args.Length == 2:
                // Opens the database with Mode=ReadOnly, so the query cannot change the file.
                // AddressCountry.GetObjByDataReader maps each row, and the selected columns match
                // the properties printed below.
                foreach (var country in Sqlite.SelectFromDB(AddressCountry.GetObjByDataReader,
                    "SELECT AddressCountryId, Alpha2, Alpha3, Iso, Name, CountryCode FROM AddressCountry", $"Data Source={args[1]};Mode=ReadOnly"))
                {
                    Console.WriteLine($"{country.AddressCountryId} {country.Alpha2} {country.Alpha3} {country.Iso} {country.Name} {country.CountryCode}");
                }
                return 0;

            default:
                Console.Error.WriteLine(Usage);
                return 2;
        }
    }

    /// <summary>
    /// Writes up to three files named after the input: "-upright" with the original extension,
    /// "-resized.jpg" and "-thumbnail.png".
    /// </summary>
    static int Image(string file, string outputFolder, float maxSize)
    {
        SKImage? image = file.ToImageByFilePath();
        if (image == null)
        {
            Console.Error.WriteLine($"not an image: {file}");
            return 1;
        }
        // Has no effect when the folder already exists.
        Directory.CreateDirectory(outputFolder);
        string name = Path.GetFileNameWithoutExtension(file);
        Console.WriteLine($"loaded {file}: {image.Width}x{image.Height} after orientation fix");

        byte[] upright = ImageLoader.LoadImageBytesFromFile_FixOrientation(file, out float width, out float height, out _);
        Save(Path.Combine(outputFolder, name + "-upright" + Path.GetExtension(file)), upright, $"{width}x{height}");

        // Fits the image into a maxSize square; with 800, for example, the target is 800x800. When
        // the result is null, Save writes an empty file and prints "x" as the size.
        SKImage? resized = ImageManipulation.Resize_JpgLightVersion(File.ReadAllBytes(file), new SKSize(maxSize, maxSize));
        Save(Path.Combine(outputFolder, name + "-resized.jpg"), ImageLoader.ImageToByteArray(resized, SKEncodedImageFormat.Jpeg), $"{resized?.Width}x{resized?.Height}");

        byte[]? thumbnail = ImageManipulation.GetThumbnailBytes(File.ReadAllBytes(file));
        using SKImage thumbnailImage = SKImage.FromEncodedData(thumbnail);
        Save(Path.Combine(outputFolder, name + "-thumbnail.png"), thumbnail, $"{thumbnailImage.Width}x{thumbnailImage.Height}");
        return 0;
    }

    /// <summary>
    /// Null bytes become an empty file and are reported as 0 bytes, so one failed step does not
    /// stop the remaining outputs.
    /// </summary>
    static void Save(string path, byte[]? bytes, string size)
    {
        File.WriteAllBytes(path, bytes ?? []);
        Console.WriteLine($"wrote {path}: {size}, {bytes?.Length ?? 0} bytes");
    }
}
