/*
 * Encodes a receipt's date, number and till id as printable barcode text and decodes it back. Each
 * value is written in base 36, using the digits 0-9 then A-Z, and the three parts are joined
 * behind a leading dot as ".date.number.till". IsBarcodeScontrinoNewGen reverses
 * GetBarcodeScontrinoToPrint: it splits the text on the dots, converts each part back to decimal
 * and reads the date part as yyMMdd.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Due_NETUtilities
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D0AC9E6B-2F77-4E7C-A515-C9F377081D59")]
    public class BarcodeScontrino : IBarcodeScontrino
    {
        /// <summary>
        /// A character's index is its digit value, so 'Z' is 35; the length, 36, is the largest
        /// radix accepted.
        /// </summary>
        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private static string DecimalToArbitrarySystem(long decimalNumber, int radix)
        {
            if (radix < 2 || radix > Digits.Length)
            {
                throw new ArgumentException("The radix must be >= 2 and <= " + Digits.Length.ToString());
            }
            if (decimalNumber == 0)
            {
                return "0";
            }
            // Digits fill the 64-char buffer from its end, least significant first. A positive
            // long needs at most 63 binary digits, so the buffer never overruns. Example: 1295 in
            // base 36 gives remainders 35 and 35, which is "ZZ".
            int index = 63;
            // Math.Abs throws OverflowException for long.MinValue, because that value has no
            // positive counterpart.
            long currentNumber = Math.Abs(decimalNumber);
            char[] buffer = new char[64];
            while (currentNumber != 0)
            {
                int remainder = (int)(currentNumber % radix);
                buffer[index--] = Digits[remainder];
                currentNumber /= radix;
            }
            String result = new string(buffer, index + 1, 64 - index - 1);
            if (decimalNumber < 0)
            {
                result = "-" + result;
            }
            return result;
        }

        private static long ArbitraryToDecimalSystem(string number, int radix)
        {
            if (radix < 2 || radix > Digits.Length)
            {
                throw new ArgumentException("The radix must be >= 2 and <= " + Digits.Length.ToString());
            }
            if (String.IsNullOrEmpty(number))
            {
                return 0;
            }
            number = number.ToUpperInvariant();
            long result = 0;
            long multiplier = 1;
            // Walks from the last character and multiplies each digit by the growing power of
            // radix: "ZZ" gives 35 + 35*36 = 1295. Lowercase input works because of the
            // upper-casing above. A '-' counts only as the first character, and it negates the
            // total.
            for (int i = number.Length - 1; i >= 0; i--)
            {
                char c = number[i];
                if (i == 0 && c == '-')
                {
                    result = -result;
                    break;
                }
                int digit = Digits.IndexOf(c);
                if (digit == -1)
                {
                    throw new ArgumentException("Invalid character in the arbitrary numeral system number", "number");
                }
                result += digit * multiplier;
                multiplier *= radix;
            }
            return result;
        }

        public string GetBarcodeScontrinoToPrint(DateTime dataScontrino, int numeroScontrino, int idCassa)
        {
            int data;
            if (!int.TryParse(dataScontrino.ToString("yyMMdd"), out data))
            {
                return "";
            }
            return "." + DecimalToArbitrarySystem(data, 36) + "." + DecimalToArbitrarySystem(numeroScontrino, 36) + "." + DecimalToArbitrarySystem(idCassa, 36);
        }

        public bool IsBarcodeScontrinoNewGen(string barcode, out DateTime dataScontrino, out int numeroScontrino, out int idCassa)
        {
            // On false the outputs hold these defaults or whatever was parsed before the failing
            // step, so they mean something only when true is returned.
            dataScontrino = DateTime.MinValue;
            numeroScontrino = 0;
            idCassa = -1;
            if (String.IsNullOrEmpty(barcode) || barcode.Substring(0, 1) != ".")
            {
                return false;
            }
            string[] parti = barcode.Split('.');
            // The leading dot yields an empty first element, so ".A.B.C" splits into four parts;
            // an empty later part decodes to 0.
            if (parti.Length != 4)
            {
                return false;
            }
            int numero;
            int cassa;
            try
            {
                dataScontrino = DateTime.ParseExact(ArbitraryToDecimalSystem(parti[1], 36).ToString(), "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                // A decoded value beyond int's range makes TryParse fail, and the method returns
                // false.
                if (!int.TryParse(ArbitraryToDecimalSystem(parti[2], 36).ToString(), out numero))
                {
                    return false;
                }
                numeroScontrino = numero;
                if (!int.TryParse(ArbitraryToDecimalSystem(parti[3], 36).ToString(), out cassa))
                {
                    return false;
                }
                idCassa = cassa;
                return true;
            }
            catch (Exception)
            {
                // A character outside base 36 in any part, or a part that is not a date.
                return false;
            }
        }
    }
}
