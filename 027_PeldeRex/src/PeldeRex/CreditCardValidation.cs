using System.Globalization;
using System.Linq;

namespace PelrezaCreditCardRoutines
{
    public enum CreditCardValidationResultEnum
    {
        Success,
        CardNumberInvalid,
        CVVInvalid,
        ExpiryDateInvalid,
        ExpiryDateExpired
    }

    /// <summary>
    /// Card checks for the validator: the number by length and Luhn checksum, the CVV by its 3 or 4
    /// digits, the expiry as MM/YY (or MM/YYYY), valid to the end of that month.
    /// </summary>
    public static class CreditCardValidation
    {
        public static bool IsCardNumberValid(string cardNumber)
        {
            string digits = new string((cardNumber ?? "").Where(ch => ch != ' ' && ch != '-').ToArray());
            if (digits.Length < 12 || digits.Length > 19 || !digits.All(char.IsDigit)) return false;
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return sum % 10 == 0;
        }

        public static CreditCardValidationResultEnum IsCreditCardInfoValid(string cardNumber, string cvv, string expiryDate)
        {
            if (!IsCardNumberValid(cardNumber)) return CreditCardValidationResultEnum.CardNumberInvalid;
            if (cvv == null || (cvv.Length != 3 && cvv.Length != 4) || !cvv.All(char.IsDigit)) return CreditCardValidationResultEnum.CVVInvalid;
            // Two-digit card years are 20YY (the calendar's own cut-off differs between runtimes).
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.Calendar.TwoDigitYearMax = 2099;
            if (!DateTime.TryParseExact(expiryDate, new[] { "MM/yy", "MM/yyyy" }, culture, DateTimeStyles.None, out DateTime expiry))
                return CreditCardValidationResultEnum.ExpiryDateInvalid;
            if (expiry.AddMonths(1) <= DateTime.Today) return CreditCardValidationResultEnum.ExpiryDateExpired;
            return CreditCardValidationResultEnum.Success;
        }
    }
}
