using ZalraVia.Conversions;
using System;
using System.Collections.Generic;
using System.Text;
namespace ZalraVia.EncryptionHelper
{
    /// <summary>
    /// Class to encode decode string
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// To encode
        /// </summary>
        /// <param name="dataObject">string data</param>
        /// <param name="defaultValueIfNullOrError">default value if null or error</param>
        /// <returns>encoded value</returns>
        public static string Encode(this string dataObject, string defaultValueIfNullOrError = "")
        {
            // Any exception from the conversion chain, including a null input, yields the default
            // value, so callers never see a thrown error.
            try
            {
                // Each character becomes eight binary digits before the partial decimal step, so
                // "A" (65) first becomes "01000001".
                return CommonMethods.EncodingHelper.BinaryToDecimal_Partial(dataObject.ToBinaryNumber());
            }
            catch (Exception) { return  defaultValueIfNullOrError; }
        }
        /// <summary>
        /// To decode
        /// </summary>
        /// <param name="dataObject">encoded data</param>
        /// <param name="defaultValueIfNullOrError">default value if null or error</param>
        /// <returns>decoded</returns>
        public static string Decode(this string dataObject, string defaultValueIfNullOrError = "")
        {
            try
            {
                // Reverses Encode: the decimal form is turned back into an 8-bit-per-character
                // binary string and then into text.
                return CommonMethods.EncodingHelper.DecimalToBinaryPartial(dataObject).ToStringFromBinary();
            }
            catch (Exception) { return defaultValueIfNullOrError; }
        }
        /// <summary>
        /// To binary
        /// </summary>
        /// <param name="dataObject">string data</param>
        /// <param name="defaultValueIfNullOrError">default value if null or error</param>
        /// <returns>binary</returns>
        public static string ToBinaryNumber(this object dataObject, string defaultValueIfNullOrError = "")
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // The two-argument ToString turns a null or DBNull input into an empty string, so
                // the result is then empty.
                foreach (char c in dataObject.ToString("", "").ToCharArray())
                {
                    // PadLeft(8) only fixes a minimum width; a character above 255 yields more
                    // than eight digits and will not decode back.
                    sb.Append(Convert.ToString(c, 2).PadLeft(8, '0'));
                }
                return sb.ToString();
            }
            catch (Exception) { return defaultValueIfNullOrError; }
        }
        /// <summary>
        /// To string from binary
        /// </summary>
        /// <param name="dataObject">binary string</param>
        /// <param name="defaultValueIfNullOrError">default value if null or error</param>
        /// <returns>string</returns>
        public static string ToStringFromBinary(this object dataObject, string defaultValueIfNullOrError = "")
        {
            try
            {
                List<byte> bytes = new List<byte>();
                // The length is read as groups of eight digits; a trailing group shorter than
                // eight makes Substring throw and the default is returned.
                for (int i = 0; i < dataObject.ToString().Length; i += 8)
                {
                    bytes.Add(Convert.ToByte(dataObject.ToString().Substring(i, 8), 2));
                   
                }
                // Latin-1 maps each byte back to the character code Encode wrote for it.
                return Encoding.GetEncoding(28591).GetString(bytes.ToArray());
            }
            catch (Exception) { return defaultValueIfNullOrError; }
        }

    }
}
