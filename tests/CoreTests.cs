/*
 * Exercises the library's register store and core services through the Regs helpers. Registers are
 * allocated, filled, copied and freed, and text is converted between decimal, hex, binary and
 * Base64. Arithmetic on numbers wider than 64 bits is checked against BigInteger, and bad requests
 * must return negative codes. In these checks 0 means success or yes, 1 means no, and a negative
 * value is an error; the last error code and option values persist between calls.
 */
using System.Numerics;
using Xunit;

namespace HIMEdemo.Tests
{
    /* J1 registers, J2 text, J3 conversions, J4 arithmetic, J22 library status. */
    public class CoreTests
    {
        /// <summary>
        /// A has 30 decimal digits, about 1.2 × 10^29, so it needs 97 bits; B, about 9.9 × 10^19,
        /// is also past the 64-bit range of about 1.8 × 10^19.
        /// </summary>
        private static readonly BigInteger A = BigInteger.Parse("123456789012345678901234567890");
        private static readonly BigInteger B = BigInteger.Parse("98765432109876543210");

        [Fact]
        public void RegistersAreAllocatedCopiedSwappedAndFreed()
        {
            // RegAllocateMultiple returns the first of three consecutive registers, and
            // IsRegAllocated answers 0 for yes, the style all later checks rely on.
            int first = HIME.hi_RegAllocateMultiple(3);
            Assert.True(first > 0);
            Assert.Equal(0, HIME.hi_IsRegAllocated(first + 2));
            Assert.True(HIME.hi_RegMaxAllocated() >= first + 2);
            Assert.Equal(0, HIME.hi_PutReg("left", first));
            Assert.Equal(0, HIME.hi_PutReg("right", first + 1));
            // After the swap, first holds "right" and first+1 holds "left", so the copy into
            // first+2 reads "right".
            Assert.Equal(0, HIME.hi_SwapReg(first, first + 1));
            Assert.Equal(0, HIME.hi_CopyReg(first, first + 2));
            Assert.Equal("right", Regs.Text(first + 2));
            // hi_Register returns a newly allocated register holding a copy of first+1's content,
            // here "left".
            int copy = HIME.hi_Register(first + 1);
            Assert.Equal("left", Regs.Text(copy));
            Assert.Equal(0, HIME.hi_RegClear(copy));
            Assert.Equal(0, HIME.hi_RegGetLen(copy));
            // Freeing the range makes IsRegAllocated answer 1 for no, and the next single
            // allocation returns first again, so a freed number is handed out again.
            Assert.Equal(0, HIME.hi_RegUnallocateRange(first, first + 2));
            Assert.Equal(1, HIME.hi_IsRegAllocated(first + 1));
            Assert.Equal(first, HIME.hi_RegAllocate());
            // RegAllocateRange claims the named registers instead of returning a number, and
            // reports success with 0.
            Assert.Equal(0, HIME.hi_RegAllocateRange(first + 1, first + 2));
            Assert.Equal(0, HIME.hi_IsRegAllocated(first + 2));
            // copy was allocated separately by hi_Register, so it is freed on its own.
            Assert.Equal(0, HIME.hi_RegUnallocate(copy));
            Assert.Equal(1, HIME.hi_IsRegAllocated(copy));
        }

        [Fact]
        public void TextGoesInAndComesOut()
        {
            int reg = Regs.New("Hello, registers");
            Assert.Equal("Hello, registers", Regs.Text(reg));
            // "Hello, registers" is 16 bytes: five letters, a comma, a space and nine letters.
            Assert.Equal(16, HIME.hi_RegGetLen(reg));
            Assert.Equal('H', HIME.hi_GetRegByte(reg, 0));
            // A negative index counts from the end, so -1 reads the last byte 's'.
            Assert.Equal('s', HIME.hi_GetRegByte(reg, -1));
        }

        [Fact]
        public void ConversionsRoundTrip()
        {
            int num = Regs.Num(A);
            // Huge2Hex writes uppercase digits, while Hex2Huge also accepts lowercase, as the
            // round trip on the next line shows.
            Assert.Equal("018EE90FF6C373E0EE4E3F0AD2", Regs.ToHex(num));
            Assert.Equal(A, Regs.ToNum(Regs.Hex("018ee90ff6c373e0ee4e3f0ad2")));
            int bin = Regs.New("1100000001");
            // "1100000001" is 769, which fills two bytes 03 01; converting back pads to whole
            // bytes, giving 16 binary digits with six leading zeros.
            Assert.Equal(0, HIME.hi_Bin2Huge(bin, bin));
            Assert.Equal("0301", Regs.ToHex(bin));
            Assert.Equal(0, HIME.hi_Huge2Bin(bin, bin));
            Assert.Equal("0000001100000001", Regs.Text(bin));
            int base64 = Regs.New();
            Assert.Equal(0, HIME.hi_Huge2Base64(num, base64));
            // A takes 13 bytes, so Base64 turns four full 3-byte groups into 16 characters and the
            // last byte into 2 characters plus two "=" pads, 20 in all.
            Assert.Equal("AY7pD/bDc+DuTj8K0g==", Regs.Text(base64));
            Assert.Equal(0, HIME.hi_Base642Huge(base64, base64));
            Assert.Equal(A, Regs.ToNum(base64));
            int padded = Regs.Hex("0000FF");
            Assert.Equal(0, HIME.hi_TrimLZeroes(padded, padded));
            Assert.Equal("FF", Regs.ToHex(padded));
            int text = Regs.New("ABCDEFGHIJ");
            // The expected result shows the text cut into groups of two characters, three groups
            // per line, with spaces between groups and a newline between lines.
            Assert.Equal(0, HIME.hi_BreakString(text, 2, 1, 3, text));
            Assert.Equal("AB CD EF\nGH IJ", Regs.Text(text));
        }

        [Fact]
        public void ArithmeticPast64Bits()
        {
            // m is B·7+3, a modulus for PowMod; r and rem are reused as outputs for every
            // operation below.
            int a = Regs.Num(A), b = Regs.Num(B), m = Regs.Num(B * 7 + 3), r = Regs.New(), rem = Regs.New();
            Assert.Equal(0, HIME.hi_Add(a, b, r));
            Assert.Equal(A + B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Sub(a, b, r));
            Assert.Equal(A - B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Mul(a, b, r));
            Assert.Equal(A * B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Div(a, b, r, rem));
            Assert.Equal(A / B, Regs.ToNum(r));
            Assert.Equal(A % B, Regs.ToNum(rem));
            Assert.Equal(0, HIME.hi_Mod(a, b, r));
            Assert.Equal(A % B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Incr(a, r));
            Assert.Equal(A + 1, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Decr(a, r));
            Assert.Equal(A - 1, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Square(a, r));
            Assert.Equal(A * A, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_MulBy2(a, r));
            Assert.Equal(A * 2, Regs.ToNum(r));
            // DivBy2 gives both quotient and remainder like hi_Div, so A/2 and A%2 can both be
            // checked.
            Assert.Equal(0, HIME.hi_DivBy2(a, r, rem));
            Assert.Equal(A / 2, Regs.ToNum(r));
            Assert.Equal(A % 2, Regs.ToNum(rem));
            Assert.Equal(0, HIME.hi_Pow(a, Regs.Num(3), r));
            Assert.Equal(BigInteger.Pow(A, 3), Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_PowMod(a, b, m, r));
            Assert.Equal(BigInteger.ModPow(A, B, B * 7 + 3), Regs.ToNum(r));
        }

        [Fact]
        public void StatusVersionErrorAndOptions()
        {
            Assert.True(HIME.hi_Version() > 0);
            // Option 4711 reads 0 before it is set; once SetOption stores 9, the next read sees 9.
            Assert.Equal(0, HIME.hi_GetOption(4711, 0));
            Assert.Equal(0, HIME.hi_SetOption(4711, 9));
            Assert.Equal(9, HIME.hi_GetOption(4711, 0));
            // "no number" is not decimal text, so Dec2Huge returns a negative code, and
            // GetGlobalError reports that same code afterwards.
            int code = HIME.hi_Dec2Huge(Regs.New("no number"), Regs.New());
            Assert.True(code < 0);
            Assert.Equal(code, HIME.hi_GetGlobalError());
        }

        [Fact]
        public void UnallocatedRegistersAreErrors()
        {
            int reg = Regs.New("x");
            // Once freed, the register refuses a length query and a second free, both with
            // negative codes.
            Assert.Equal(0, HIME.hi_RegUnallocate(reg));
            Assert.True(HIME.hi_RegGetLen(reg) < 0);
            Assert.True(HIME.hi_RegUnallocate(reg) < 0);
            // A number 100 above the highest allocated register cannot be in use, so it fails both
            // as an input and as an output.
            int none = HIME.hi_RegMaxAllocated() + 100;
            Assert.True(HIME.hi_Add(Regs.Num(1), none, Regs.New()) < 0);
            Assert.True(HIME.hi_Add(Regs.Num(1), Regs.Num(2), none) < 0);
        }

        [Fact]
        public void ArithmeticRefusesZeroDivisorsAndNegativeResults()
        {
            int a = Regs.Num(A), zero = Regs.Num(0), r = Regs.New(), rem = Regs.New();
            // Numbers here are unsigned: a zero divisor or modulus, and any result below zero such
            // as 0 − A or 0 − 1, is refused with a negative code.
            Assert.True(HIME.hi_Div(a, zero, r, rem) < 0);
            Assert.True(HIME.hi_Mod(a, zero, r) < 0);
            Assert.True(HIME.hi_PowMod(a, a, zero, r) < 0);
            Assert.True(HIME.hi_Sub(zero, a, r) < 0);
            Assert.True(HIME.hi_Decr(zero, r) < 0);
        }

        [Fact]
        public void BadTextIsRefused()
        {
            int r = Regs.New("kept");
            // Each source holds a character outside its alphabet; after the failures the
            // destination r still holds "kept", as checked below.
            Assert.True(HIME.hi_Dec2Huge(Regs.New("12x4"), r) < 0);
            Assert.True(HIME.hi_Hex2Huge(Regs.New("0G"), r) < 0);
            Assert.True(HIME.hi_Base642Huge(Regs.New("AY7p*/bD"), r) < 0);
            Assert.Equal("kept", Regs.Text(r));
            int text = Regs.New("abc");
            // Index 3 is one past the end of the 3-byte text.
            Assert.True(HIME.hi_GetRegByte(text, 3) < 0);
        }
    }
}
