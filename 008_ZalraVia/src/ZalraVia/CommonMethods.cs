/*
 * Gathers shared helpers used across the library. GetTempFileName picks an unused numbered file
 * path in a "Streams" folder. Validators strip phone input and match it, or match email text,
 * against fixed patterns. EncodingHelper converts between strings of binary digits and strings of
 * three-digit decimal groups, one group per eight bits, in both directions. The JSON converters
 * let System.Text.Json store SkiaSharp colours and images as strings. ErrorResponseCollection
 * gathers ErrorResponse entries through chainable Add overloads and counts or prints only those
 * whose HasError is true.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZalraVia.Conversions;
using ZalraVia.StringManipulation;

namespace ZalraVia
{

    public static class CommonMethods
    {
        public const string ShortDateFormat = "yyyy, MMM dd";
        /// <summary>
        /// Unlike ShortDateFormat this is a mutable static field, so assigning it changes the
        /// format for every caller in the process; 'at' is quoted so DateTime formatting emits it
        /// literally.
        /// </summary>
        public static string LongDateFormat = "yyyy, MMM dd 'at' hh:mm tt";

        /// <summary>
        /// Returns a path that does not exist yet; the file itself is not created. fileType is
        /// given without a dot. For filename "plot" and fileType "png", if plot1.png and plot2.png
        /// exist the result is plot3.png.
        /// </summary>
        public static string GetTempFileName(string filename, string fileType, string location = null)
        {
            // A missing or nonexistent location falls back to the user's ApplicationData folder.
            if (string.IsNullOrEmpty(location) || !Directory.Exists(location))
                location = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string folder = Path.Combine(location, "Streams");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            // Counting starts at 1, so the bare name "plot.png" is never returned.
            int counter = 1;
            // Path.Combine, not a "\\" joint: on Linux the backslash named a file beside the folder
            // (or, under MONO_IOMAP, one that the R interpreter then could not open).
            while (File.Exists(Path.Combine(folder, string.Format("{0}{2}.{1}", filename, fileType, counter))))
                counter++;

            return Path.Combine(folder, string.Format("{0}{2}.{1}", filename, fileType, counter));
        }

        public static class PhoneNumberHelper
        {
            /// <summary>
            /// Keeps digits and every '+' wherever it appears, drops everything else, and treats
            /// null as empty; "(02) 123-45" becomes "0212345".
            /// </summary>
            public static string ClearPhoneNumber_PlusPossibleAtFront(string number)
            {
                return Regex.Replace(number ?? "", @"[^\d\+]", "");
            }
        }

        public static class EmailAddressValidator
        {
            /// <summary>
            /// Needs word characters before and after '@' and at least one dot after it; \z anchors
            /// the true end, so a trailing newline fails the match.
            /// </summary>
            public static Regex EmailRegex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z", RegexOptions.Compiled);
            public static bool IsValidEmail(string email, bool nullIsValid = false)
            {
                // Null or empty input returns the caller's nullIsValid choice instead of being
                // matched.
                if (string.IsNullOrEmpty(email))
                    return nullIsValid;
                return EmailRegex.IsMatch(email);
            }
        }

        public static class MobileNumberValidator
        {
            /// <summary>
            /// The {1,4}? and {1,3}? forms are lazy, not optional. Input is cleaned to digits and
            /// '+' first, so separators and parentheses never match; the net rule is an optional
            /// leading '+' followed by 5 to 24 digits. "+1 (202) 555" cleans to "+1202555" and
            /// passes, while "1234" fails.
            /// </summary>
            public static Regex SMSRegex = new Regex(@"^\+?\d{1,4}?[-.\s]?\(?\d{1,3}?\)?[-.\s]?\d{1,4}[-.\s]?\d{1,4}[-.\s]?\d{1,9}$");
            public static bool IsValidMobileNumber(string number, bool nullIsValid = false)
            {
                if (string.IsNullOrEmpty(number))
                    return nullIsValid;

                // Cleaning drops letters too, so "12a345" is checked as "12345".
                number = CleanPhoneNumber(number);
                return SMSRegex.IsMatch(number);
            }

            static string CleanPhoneNumber(string input)
            {
                return Regex.Replace(input ?? "", @"[^\d\+]", "");
            }
        }

        public static class EncodingHelper
        {
            #region Binary Encoding Methods
            /// <summary>
            /// Each 8-character group is read as an int whose decimal digits are bits, converted,
            /// and padded to three digits. For "0100000101", "01000001" gives 65, so the output is
            /// "065"; fewer than 8 leftover characters are dropped.
            /// </summary>
            internal static string BinaryToDecimal_Partial(string binaryNumber)
            {
                // This is breaking the given string into 8-char pieces.
                string decNumber = "";

                string numStr = binaryNumber;
                while (numStr.Length >= 8)
                {
                    var val = numStr.Substring(0, 8);
                    numStr = numStr.Length < 8 ? numStr : numStr.Substring(8);
                    decNumber += BinaryToDecimal2(val.ToInt()).ToString().PadLeft(3, '0');
                }
                return decNumber;
            }

            /// <summary>
            /// Peels decimal digits from the right with % 10 and weights them by 1, 2, 4 and so on.
            /// For 1000001 the weights 1 and 64 give 65. Zero or negative input returns 0.
            /// </summary>
            internal static int BinaryToDecimal2(int binaryNumber)
            {
                int decimalNumber = 0;
                var baseNumber = 1;
                while (binaryNumber > 0)
                {
                    var remainder = binaryNumber % 10;
                    binaryNumber = binaryNumber / 10;
                    decimalNumber += remainder * baseNumber;
                    baseNumber *= 2;
                }
                return decimalNumber;
            }


            /// <summary>
            /// The inverse of BinaryToDecimal_Partial: each 3-character group becomes binary padded
            /// to 8, so "065" gives "01000001". Null gives "", and 1 or 2 trailing characters are
            /// dropped.
            /// </summary>
            internal static string DecimalToBinaryPartial(string decVal)
            {
                var binVal = "";

                if (decVal == null)
                    return "";

                var numstr = decVal;
                while (numstr.Length >= 3)
                {
                    var val = numstr.Substring(0, 3);
                    numstr = numstr.Length < 3 ? numstr : numstr.Substring(3);
                    // PadLeft never truncates, so a group above 255 yields more than 8 characters
                    // and shifts every following group.
                    binVal += DecimalToBinary2(val.ToInt()).PadLeft(8, '0');
                }
                return binVal;
            }

            /// <summary>
            /// Division by 2 yields the bits least significant first; the loop below reverses them.
            /// For 6 the bits collect as "011" and return as "110". Zero or negative input returns
            /// "".
            /// </summary>
            internal static string DecimalToBinary2(int decVal)
            {
                string Binary = "";
                int remainder;
                while (decVal >= 1)
                {
                    remainder = decVal / 2;
                    Binary += (decVal % 2).ToString();
                    decVal = remainder;
                }
                var aBinary = "";
                for (int i = Binary.Length - 1; i >= 0; i--)
                    aBinary += Binary[i];

                return aBinary;
            }
            #endregion
        }
    }

    /// <summary>
    /// ImageId is -1 when ToEnumListStruct is given no image entry for Id.
    /// </summary>
    public class EnumListStruct
    {
        public int Id { get; set; }
        public int ImageId { get; set; }
        public string Name { get; set; } = "";
    }

    public class JsonConverters
    {
        /// <summary>
        /// Writes "#" followed by two hex digits each for red, green and blue; alpha is not
        /// written, so it is not kept through a write and read.
        /// </summary>
        public class ColorJsonConverter : System.Text.Json.Serialization.JsonConverter<SKColor>
        {
            public override SKColor Read(ref System.Text.Json.Utf8JsonReader reader, System.Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
            {
                return SKColor.Parse(reader.GetString());
            }

            public override void Write(System.Text.Json.Utf8JsonWriter writer, SKColor value, System.Text.Json.JsonSerializerOptions options)
            {
                writer.WriteStringValue("#" + value.Red.ToString("X2") + value.Green.ToString("X2") + value.Blue.ToString("X2").ToLower());
            }
        }

        public class IntColorJsonConverter : System.Text.Json.Serialization.JsonConverter<SKColor>
        {
            public override SKColor Read(ref System.Text.Json.Utf8JsonReader reader, System.Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
            {
                return reader.GetString().ToInt().ToColor(SKColor.Empty);
            }
            public override void Write(System.Text.Json.Utf8JsonWriter writer, SKColor value, System.Text.Json.JsonSerializerOptions options)
            {
                writer.WriteStringValue(((object)value).ToInt().ToString(""));
            }
        }

        /// <summary>
        /// Stores an image as a base64 string of the bytes that ImageLoader produces; Read decodes
        /// the string and loads the image back from those bytes.
        /// </summary>
        public class JsonImageConverter : System.Text.Json.Serialization.JsonConverter<SKImage>
        {
            public override SKImage Read(ref System.Text.Json.Utf8JsonReader reader, System.Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
            {
                var str = reader.GetString();
                var bytes = System.Convert.FromBase64String(str);
                var ms = new MemoryStream(bytes);
                return SolreZo.ImageLoader.LoadSKImageFromStream(ms);
            }

            public override void Write(System.Text.Json.Utf8JsonWriter writer, SKImage value, System.Text.Json.JsonSerializerOptions options)
            {
                var stream = SolreZo.ImageLoader.LoadStreamFromSkImage(value);
                var memory = new MemoryStream();
                // Copying into a MemoryStream yields a byte array whatever stream type the loader
                // returns.
                stream.CopyTo(memory);
                byte[] bytes = memory.ToArray();
                writer.WriteBase64StringValue(bytes);
            }
        }
    }

    public class ErrorResponse
    {
        public string Message { get; set; } = "";
        public Exception Exception { get; set; }
        public bool HasError
        {
            get
            {
                // An entry with an empty message and no exception counts as no error and is
                // skipped by GetRealErrors and ToString.
                return !string.IsNullOrEmpty(Message) || Exception != null;
            }
        }
    }

    public class ErrorResponseCollection : IEnumerable<ErrorResponse>
    {
        List<ErrorResponse> errorResponses;
        public bool HasErrors
        {
            get
            {
                // If GetRealErrors returned null, the lifted comparison would give false rather
                // than throw.
                return GetRealErrors()?.Count() > 0;
            }
        }

        public ErrorResponseCollection()
        {
            errorResponses = new List<ErrorResponse>();
        }

        public List<ErrorResponse> ErrorResponses
        {
            get => errorResponses;
            // Null is replaced with an empty list, so the Add methods can rely on errorResponses
            // never being null; a list that is passed in is used directly, not copied.
            set
            {
                if (value == null)
                    errorResponses = new List<ErrorResponse>();
                else
                    errorResponses = value;
            }
        }
        /// <summary>
        /// Each Add overload skips a null argument silently and returns the same instance, so calls
        /// can be chained.
        /// </summary>
        public ErrorResponseCollection Add(ErrorResponse errorResponse)
        {
            if (errorResponse != null)
                errorResponses.Add(errorResponse);
            return this;
        }
        public ErrorResponseCollection Add(ErrorResponseCollection collection)
        {
            // The collection must not be added to itself, because enumerating the list while
            // adding to it throws InvalidOperationException.
            if (collection != null)
                foreach (var item in collection)
                    errorResponses.Add(item);
            return this;
        }
        public ErrorResponseCollection Add(List<ErrorResponse> collection)
        {
            if (collection != null)
                foreach (var item in collection)
                    errorResponses.Add(item);
            return this;
        }
        public ErrorResponseCollection Add(Exception ex)
        {
            if (ex != null)
                errorResponses.Add(new ErrorResponse
                {
                    Exception = ex
                });
            return this;
        }
        public ErrorResponseCollection Add(string message)
        {
            if (message != null)
                errorResponses.Add(new ErrorResponse
                {
                    Message = message
                });
            return this;
        }
        public ErrorResponseCollection Add(Exception ex, string message)
        {
            // Only a non-null exception causes an entry to be added; a message passed with a null
            // exception is dropped.
            if (ex != null)
                errorResponses.Add(new ErrorResponse
                {
                    Exception = ex,
                    Message = message
                });
            return this;
        }
        public ErrorResponse this[int index]
        {
            get
            {
                if (index < 0 || index >= errorResponses.Count)
                    throw new IndexOutOfRangeException("Index is out of range.");

                return errorResponses[index];
            }
            set
            {
                if (index < 0 || index >= errorResponses.Count)
                    throw new IndexOutOfRangeException("Index is out of range.");

                errorResponses[index] = value;
            }
        }
        public IEnumerator<ErrorResponse> GetEnumerator()
        {
            return errorResponses.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        public IEnumerable<ErrorResponse> GetRealErrors()
        {
            var list = ErrorResponses;
            if (list == null)
                return null;
            // Where is lazy, so the result reflects entries added after this call.
            return list.Where(s => s.HasError);
        }
        /// <summary>
        /// Numbers the real errors on separate lines, using the message and falling back to the
        /// exception's message. Add("Disk full").Add(new Exception("Timeout")) prints "1- Disk
        /// full" and then "2- Timeout".
        /// </summary>
        public override string ToString()
        {
            var str = "";
            var ctr = 1;
            foreach (var item in GetRealErrors())
            {
                str += !string.IsNullOrEmpty(str) ? Environment.NewLine : "";
                str += ctr + "- " + (string.IsNullOrEmpty(item.Message) ? (item.Exception?.Message ?? "") : item.Message);
                ctr++;
            }
            return str;
        }
    }
}
