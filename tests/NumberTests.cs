/*
 * Checks number theory, bit operations, comparisons, byte handling and field records against
 * BigInteger or literal results. A is just above 2^128 and B just above 2^64, so the values cross
 * the 64-bit and 128-bit limits. As in the other tests, predicates return 0 for yes and 1 for no.
 */
using System.Numerics;
using Xunit;

namespace HIMEdemo.Tests
{
    /* J5 number theory, J6 bits, J7 comparison, J8 byte work, J9 records. */
    public class NumberTests
    {
        private static readonly BigInteger A = BigInteger.Parse("340282366920938463463374607431768211507");
        private static readonly BigInteger B = BigInteger.Parse("18446744073709551629");

        [Fact]
        public void NumberTheory()
        {
            int a = Regs.Num(A), b = Regs.Num(B), g = Regs.New(), x = Regs.New(), y = Regs.New();
            // The gcd of 6A and 4B is compared with BigInteger's result; Modinv must give x with
            // x·A mod B = 1.
            Assert.Equal(0, HIME.hi_Gcd(Regs.Num(A * 6), Regs.Num(B * 4), g));
            Assert.Equal(BigInteger.GreatestCommonDivisor(A * 6, B * 4), Regs.ToNum(g));
            Assert.Equal(0, HIME.hi_Modinv(a, b, x));
            Assert.Equal(BigInteger.One, Regs.ToNum(x) * A % B);
            // IsRelprime answers 0 for coprime; multiplying both numbers by 3 gives a common
            // factor, so it answers 1.
            Assert.Equal(0, HIME.hi_IsRelprime(a, b));
            Assert.Equal(1, HIME.hi_IsRelprime(Regs.Num(A * 3), Regs.Num(B * 3)));

            // Signs start at −1 so the checks prove the call writes them; a sign of 1 marks a
            // negative coefficient.
            int signX = -1, signY = -1;
            // For 240 and 46, mode 0 gives g = 2, x = 9 with sign 1 and y = 47: −9·240 + 47·46 =
            // −2160 + 2162 = 2.
            Assert.Equal(0, HIME.hi_ExtEuclidAlgo(Regs.Num(240), Regs.Num(46), 0, g, x, y, ref signX, ref signY));
            Assert.Equal((2, 9, 1, 47, 0), ((int)Regs.ToNum(g), (int)Regs.ToNum(x), signX, (int)Regs.ToNum(y), signY));
            // Mode 1 returns x as 37 with sign 0, the non-negative residue −9 + 46, and 37·240 =
            // 8880 ≡ 2 (mod 46).
            Assert.Equal(0, HIME.hi_ExtEuclidAlgo(Regs.Num(240), Regs.Num(46), 1, g, x, y, ref signX, ref signY));
            Assert.Equal((2, 37, 0, 47, 0), ((int)Regs.ToNum(g), (int)Regs.ToNum(x), signX, (int)Regs.ToNum(y), signY));
            Assert.Equal(0, HIME.hi_ExtEuclidAlgo(a, b, 0, g, x, y, ref signX, ref signY));
            // The signs turn x and y into signed values, which must satisfy A·x + B·y = 1.
            BigInteger sx = signX == 1 ? -Regs.ToNum(x) : Regs.ToNum(x), sy = signY == 1 ? -Regs.ToNum(y) : Regs.ToNum(y);
            Assert.Equal(BigInteger.One, A * sx + B * sy);
        }

        [Fact]
        public void Bits()
        {
            // Results are checked against BigInteger's bitwise operators on the same values.
            int a = Regs.Num(A), b = Regs.Num(B), r = Regs.New();
            Assert.Equal(0, HIME.hi_And(a, b, r));
            Assert.Equal(A & B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Or(a, b, r));
            Assert.Equal(A | B, Regs.ToNum(r));
            Assert.Equal(0, HIME.hi_Xor(a, b, r));
            Assert.Equal(A ^ B, Regs.ToNum(r));
            // Not inverts every byte and keeps the leading 00 byte's width: 00F00F becomes FF0FF0.
            Assert.Equal(0, HIME.hi_Not(Regs.Hex("00F00F"), r));
            Assert.Equal("FF0FF0", Regs.ToHex(r));
            // Bit numbers count from 0 at the lowest bit: setting bit 100 adds 2^100, and clearing
            // bit 0 of the odd B gives B − 1.
            Assert.Equal(0, HIME.hi_BitSet(100, b, r));
            Assert.Equal(B | BigInteger.One << 100, Regs.ToNum(r));
            // IsBitSet returns 0 when the bit is set, so after the toggle it returns 1.
            Assert.Equal(0, HIME.hi_IsBitSet(100, r));
            Assert.Equal(0, HIME.hi_BitToggle(100, r, r));
            Assert.Equal(B, Regs.ToNum(r));
            Assert.Equal(1, HIME.hi_IsBitSet(100, r));
            Assert.Equal(0, HIME.hi_BitClear(0, b, r));
            Assert.Equal(B - 1, Regs.ToNum(r));
        }

        [Fact]
        public void Comparison()
        {
            // same is A with an extra leading zero byte, and IsEqual still reports it equal.
            int a = Regs.Num(A), b = Regs.Num(B), same = Regs.Hex("00" + Regs.ToHex(a));
            Assert.Equal((0, 1), (HIME.hi_IsEqual(a, same), HIME.hi_IsEqual(a, b)));
            Assert.Equal((1, 0), (HIME.hi_IsNotEqual(a, same), HIME.hi_IsNotEqual(a, b)));
            Assert.Equal((0, 1), (HIME.hi_IsLess(b, a), HIME.hi_IsLess(a, b)));
            Assert.Equal((0, 1), (HIME.hi_IsOdd(a), HIME.hi_IsOdd(Regs.Num(A + 1))));
            Assert.Equal((0, 1), (HIME.hi_IsZero(Regs.Num(0)), HIME.hi_IsZero(a)));
            Assert.Equal(0, HIME.hi_RegCompare(Regs.New("abc"), Regs.New("abc")));
            // RegCompare works on bytes: 0 for equal, 1 when the first differs by a larger byte, 2
            // when the first is a shorter prefix of the second.
            Assert.Equal(1, HIME.hi_RegCompare(Regs.New("abd"), Regs.New("abc")));
            Assert.Equal(2, HIME.hi_RegCompare(Regs.New("ab"), Regs.New("abc")));
        }

        [Fact]
        public void ByteWork()
        {
            int reg = Regs.New("abc"), r = Regs.New(), left = Regs.New(), right = Regs.New();
            // RegConcatByte appends to reg itself, so reg is "abcd" before being joined with
            // "efg".
            Assert.Equal(0, HIME.hi_RegConcatByte(reg, 'd'));
            Assert.Equal(0, HIME.hi_RegConcatReg(reg, Regs.New("efg"), r));
            Assert.Equal("abcdefg", Regs.Text(r));
            // Splitting at 3 gives the first 3 bytes and the rest.
            Assert.Equal(0, HIME.hi_RegSplit(r, 3, left, right));
            Assert.Equal(("abc", "defg"), (Regs.Text(left), Regs.Text(right)));
            Assert.Equal(0, HIME.hi_RegReverse(r, r));
            Assert.Equal("gfedcba", Regs.Text(r));
            // The 10 bytes come back in reverse order.
            Assert.Equal(0, HIME.hi_RegChangeEndian(Regs.Hex("0102030405060708090A"), r));
            Assert.Equal("0A090807060504030201", Regs.ToHex(r));
        }

        [Fact]
        public void Records()
        {
            int rec = Regs.New(), fld = Regs.New();
            // Fields are added in order, and the empty one still counts as a field.
            foreach (string text in new[] { "first", "", "third field" })
                Assert.Equal(0, HIME.hi_Rec_AddField(Regs.New(text), rec));
            Assert.Equal(3, HIME.hi_Rec_GetNrFields(rec));
            // Field indexes start at 0, so 2 is the third field and 1 is the empty one.
            Assert.Equal(0, HIME.hi_Rec_GetField(rec, 2, fld));
            Assert.Equal("third field", Regs.Text(fld));
            Assert.Equal(0, HIME.hi_Rec_GetField(rec, 1, fld));
            Assert.Equal(0, HIME.hi_RegGetLen(fld));
        }

        [Fact]
        public void ImpossibleRequestsAreErrors()
        {
            int r = Regs.New();
            // 2A and 2B share the factor 2, so no inverse exists; splitting 3 bytes at 4 and
            // asking for field 1 of a one-field record are out of range.
            Assert.True(HIME.hi_Modinv(Regs.Num(A * 2), Regs.Num(B * 2), r) < 0);
            Assert.True(HIME.hi_RegSplit(Regs.New("abc"), 4, r, r) < 0);
            int rec = Regs.New();
            Assert.Equal(0, HIME.hi_Rec_AddField(Regs.New("only"), rec));
            Assert.True(HIME.hi_Rec_GetField(rec, 1, r) < 0);
        }
    }
}
