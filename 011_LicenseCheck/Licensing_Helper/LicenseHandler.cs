using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Licensing_Helper;

namespace LicenseCheckHelper
{
    /// <summary>
    /// Reads signed licences and makes the device UID they are bound to.
    /// A licence string is base64 of &lt;License&gt;&lt;Data&gt;…&lt;/Data&gt;&lt;Signature&gt;…&lt;/Signature&gt;&lt;/License&gt;:
    /// Data is the base64 XML of the product's licence, Signature its RSA SHA-256 (PKCS#1 v1.5)
    /// signature, checked against the product's public key.
    /// </summary>
    public static class LicenseHandler
    {
        public const string EmptyLicenseMessage = "The license string is empty.";
        public const string NotValidLicenseMessage = "The license string is not a valid license.";
        public const string NotSignedLicenseMessage = "The license is not signed for this product.";

        /// <summary>
        /// Returns the licence with the status of its signature and of the product's own rules; an
        /// empty, unreadable or unsigned string gives null with Empty or Invalid.
        /// </summary>
        public static T ParseLicenseFromBASE64String<T>(string licenseString, string rsaPublicKey, out LicenseStatus licStatus, out string validationMsg)
            where T : LicenseEntity, new()
        {
            if (string.IsNullOrWhiteSpace(licenseString))
            {
                licStatus = LicenseStatus.Empty;
                validationMsg = EmptyLicenseMessage;
                return null;
            }

            byte[] data;
            byte[] signature;
            try
            {
                var envelope = new XmlDocument { XmlResolver = null };
                envelope.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(licenseString.Trim())));
                data = Convert.FromBase64String(envelope.SelectSingleNode("/License/Data")?.InnerText ?? "");
                signature = Convert.FromBase64String(envelope.SelectSingleNode("/License/Signature")?.InnerText ?? "");
            }
            catch (Exception ex) when (ex is FormatException || ex is XmlException)
            {
                data = signature = new byte[0];
            }

            if (data.Length == 0 || signature.Length == 0)
            {
                licStatus = LicenseStatus.Invalid;
                validationMsg = NotValidLicenseMessage;
                return null;
            }

            if (!VerifySignature(data, signature, rsaPublicKey))
            {
                licStatus = LicenseStatus.Invalid;
                validationMsg = NotSignedLicenseMessage;
                return null;
            }

            T license;
            try
            {
                using (var stream = new MemoryStream(data))
                    license = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (InvalidOperationException)
            {
                license = null;
            }

            if (license == null)
            {
                licStatus = LicenseStatus.Invalid;
                validationMsg = NotValidLicenseMessage;
                return null;
            }

            licStatus = license.DoExtraValidation(out validationMsg);
            return license;
        }

        /// <summary>
        /// A UID for this machine and application: the same name on the same machine always gives
        /// the same UID, another name gives another.
        /// </summary>
        public static string GenerateUID(string appName)
        {
            return RhoComputerRoutines.HardwareInfo.GenerateUID(appName);
        }

        private static bool VerifySignature(byte[] data, byte[] signature, string rsaPublicKey)
        {
            try
            {
                using (var rsa = RSA.Create())
                {
                    rsa.ImportParameters(ReadRsaPublicKey(Convert.FromBase64String(rsaPublicKey)));
                    return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a DER RSAPublicKey (PKCS#1): SEQUENCE { INTEGER modulus, INTEGER exponent }.
        /// </summary>
        private static RSAParameters ReadRsaPublicKey(byte[] der)
        {
            int pos = 0;
            ReadHeader(der, ref pos, 0x30);
            return new RSAParameters
            {
                Modulus = ReadUnsignedInteger(der, ref pos),
                Exponent = ReadUnsignedInteger(der, ref pos)
            };
        }

        private static byte[] ReadUnsignedInteger(byte[] der, ref int pos)
        {
            int length = ReadHeader(der, ref pos, 0x02);
            int start = pos;
            pos += length;
            while (length > 1 && der[start] == 0)
            {
                start++;
                length--;
            }
            byte[] value = new byte[length];
            Array.Copy(der, start, value, 0, length);
            return value;
        }

        private static int ReadHeader(byte[] der, ref int pos, byte tag)
        {
            if (pos + 2 > der.Length || der[pos++] != tag)
                throw new CryptographicException("The public key is not a DER RSA public key.");
            int length = der[pos++];
            if (length > 0x80)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | der[pos++];
            }
            if (pos + length > der.Length)
                throw new CryptographicException("The public key is not a DER RSA public key.");
            return length;
        }
    }
}
