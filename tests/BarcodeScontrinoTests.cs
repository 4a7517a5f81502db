/*
 * Checks that a receipt barcode built from a date, a number and a cassa decodes back to the same
 * three values, and that codes with a missing dot, a wrong part count, a character outside base 36
 * or an impossible date are refused.
 */
using System;
using Due_NETUtilities;
using Xunit;

namespace Tests
{
    public class BarcodeScontrinoTests
    {
        [Fact]
        public void EncodedReceiptDecodesBackToItsValues()
        {
            IBarcodeScontrino bs = new BarcodeScontrino();
            string code = bs.GetBarcodeScontrinoToPrint(new DateTime(2024, 3, 9), 123, 5);
            // The parts follow a leading dot and are in base 36: 3F is 3 × 36 + 15 = 123.
            Assert.Equal(".55F9.3F.5", code);

            Assert.True(bs.IsBarcodeScontrinoNewGen(code, out DateTime data, out int numero, out int cassa));
            Assert.Equal(new DateTime(2024, 3, 9), data);
            Assert.Equal(123, numero);
            Assert.Equal(5, cassa);
        }

        [Theory]
        [InlineData("55F9.3F.5")]      // no leading dot
        [InlineData(".55F9.3F")]       // too few parts
        [InlineData(".55F9.3F.5.1")]   // too many parts
        [InlineData(".55F9.3F.5*")]    // a character outside base 36
        [InlineData(".ZZZZZ.3F.5")]     // not a date
        public void MalformedCodeIsRefused(string code)
        {
            Assert.False(new BarcodeScontrino().IsBarcodeScontrinoNewGen(code, out _, out _, out _));
        }
    }
}
