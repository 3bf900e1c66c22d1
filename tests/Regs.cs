/*
 * Wraps register setup and readout for the tests: each helper allocates a fresh register and
 * asserts that the library calls succeed. Test parallelization is turned off for the assembly,
 * because the library keeps shared state such as the last error code and the prime table.
 */
using System.Numerics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HIMEdemo.Tests
{
    /* Registers for the tests: text and numbers in, text, hex and decimal out. */
    internal static class Regs
    {
        public static int New(string text = "")
        {
            int reg = HIME.hi_RegAllocate();
            Assert.True(reg > 0);
            Assert.Equal(0, HIME.hi_PutReg(text, reg));
            return reg;
        }

        public static int Num(BigInteger value)
        {
            // Numbers go in as decimal text and are converted in place.
            int reg = New(value.ToString());
            Assert.Equal(0, HIME.hi_Dec2Huge(reg, reg));
            return reg;
        }

        public static int Hex(string hex)
        {
            int reg = New(hex);
            Assert.Equal(0, HIME.hi_Hex2Huge(reg, reg));
            return reg;
        }

        public static string Text(int reg) => HIME.hi_GetReg(reg).ToString();

        public static string ToHex(int reg) => Convert(HIME.hi_Huge2Hex, reg);

        public static BigInteger ToNum(int reg) => BigInteger.Parse(Convert(HIME.hi_Huge2Dec, reg));

        /// <summary>
        /// Convert writes into a new register and reads that register back as text.
        /// </summary>
        private static string Convert(System.Func<int, int, int> call, int reg)
        {
            int text = New();
            Assert.Equal(0, call(reg, text));
            return Text(text);
        }
    }
}
