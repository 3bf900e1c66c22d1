/*
 * Checks the library's cryptography against fixed expected outputs and round trips. Hashes and a
 * single AES block must match given hex, while ECB, CBC, ARC4, RSA and RSA with CRT must give back
 * the original after decrypting. Key exchange, prime generation, random streams and the built-in
 * self tests are checked by their properties, such as both sides reaching one shared value, exact
 * bit lengths, or a random stream continuing from a saved state. The last test shows which keys,
 * sizes and prime-table settings give negative codes.
 */
using System.Numerics;
using Xunit;

namespace HIMEdemo.Tests
{
    /* J11 hashes, J12 AES, J13 ARC4, J14 RSA, J15 RSA with CRT, J16 Diffie-Hellman, J17 primes,
       J18 random, J22 self-tests. */
    public class CryptoTests
    {
        /// <summary>
        /// Text is 41 bytes, not a multiple of the 16-byte AES block, so the ECB and CBC tests go
        /// through padding.
        /// </summary>
        private const string Text = "Forty-one bytes of text, not whole blocks";

        /// <summary>
        /// Hash runs a digest call from a fresh source register into a fresh result register and
        /// returns the result as uppercase hex.
        /// </summary>
        private static string Hash(System.Func<int, int, int> call, string text)
        {
            int r = Regs.New();
            Assert.Equal(0, call(Regs.New(text), r));
            return Regs.ToHex(r);
        }

        [Fact]
        public void HashesMatchPublishedValues()
        {
            // Each expected string is the digest of the given input, read back through Huge2Hex.
            Assert.Equal("CBF43926", Hash(HIME.hi_Hash_Crc32, "123456789"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Hash(HIME.hi_Hash_Md5, "abc"));
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", Hash(HIME.hi_Hash_Sha_1, "abc"));
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Hash(HIME.hi_Hash_Sha_256, "abc"));
            Assert.Equal("DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A"
                + "2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F", Hash(HIME.hi_Hash_SHA_512, "abc"));
        }

        [Fact]
        public void AesBlockEcbAndCbc()
        {
            // The key is 16 bytes, and the one-block calls work on exactly one 16-byte block.
            int key = Regs.Hex("000102030405060708090a0b0c0d0e0f"), cipher = Regs.New(), plain = Regs.New();
            Assert.Equal(0, HIME.hi_Encrypt_Aes_1Block(Regs.Hex("00112233445566778899aabbccddeeff"), key, cipher));
            Assert.Equal("69C4E0D86A7B0430D8CDB78070B4C55A", Regs.ToHex(cipher));
            Assert.Equal(0, HIME.hi_Decrypt_Aes_1Block(cipher, key, plain));
            Assert.Equal("00112233445566778899AABBCCDDEEFF", Regs.ToHex(plain));

            // The 41 bytes of text become 48 bytes of ciphertext, three full blocks; decrypting
            // returns exactly the 41 original bytes, so the padding is removed again.
            Assert.Equal(0, HIME.hi_Encrypt_Aes_Ecb(Regs.New(Text), key, cipher));
            Assert.Equal(48, HIME.hi_RegGetLen(cipher));
            Assert.Equal(0, HIME.hi_Decrypt_Aes_Ecb(cipher, key, plain));
            Assert.Equal(Text, Regs.Text(plain));

            // CBC output starts with the 16-byte IV: splitting at 16 gives a head equal to iv and
            // 48 bytes of ciphertext.
            int iv = Regs.Hex("F0E0D0C0B0A090807060504030201000"), head = Regs.New(), rest = Regs.New();
            Assert.Equal(0, HIME.hi_Encrypt_Aes_Cbc(Regs.New(Text), key, iv, cipher));
            Assert.Equal(0, HIME.hi_RegSplit(cipher, 16, head, rest));
            Assert.Equal((0, 48), (HIME.hi_RegCompare(head, iv), HIME.hi_RegGetLen(rest)));
            // Decrypt_Aes_Cbc takes no IV argument and still succeeds, working from the cipher
            // register, whose first 16 bytes are the IV.
            Assert.Equal(0, HIME.hi_Decrypt_Aes_Cbc(cipher, key, plain));
            Assert.Equal(Text, Regs.Text(plain));
        }

        [Fact]
        public void Arc4RoundTrip()
        {
            int key = Regs.New("Secret"), cipher = Regs.New(), plain = Regs.New();
            // ARC4 output is exactly as long as the input, 41 bytes, and differs from it; the last
            // argument, 256, is passed the same way to both calls.
            Assert.Equal(0, HIME.hi_Encrypt_Arc4(Regs.New(Text), key, cipher, 256));
            Assert.Equal(41, HIME.hi_RegGetLen(cipher));
            Assert.NotEqual(0, HIME.hi_RegCompare(cipher, Regs.New(Text)));
            Assert.Equal(0, HIME.hi_Decrypt_Arc4(cipher, key, plain, 256));
            Assert.Equal(Text, Regs.Text(plain));
        }

        [Fact]
        public void RsaRoundTrip()
        {
            int e = Regs.New(), d = Regs.New(), n = Regs.New(), cipher = Regs.New(), plain = Regs.New();
            BigInteger message = BigInteger.Parse("31415926535897932384626433832795028841971");
            // n comes back as 64 bytes, which is 512 bits; the 41-digit message, about 3.1 ×
            // 10^40, is far below n.
            Assert.Equal(0, HIME.hi_GenerateRsaKeys(512, 20, e, d, n));
            Assert.Equal(64, HIME.hi_RegGetLen(n));
            Assert.Equal(0, HIME.hi_Encrypt_Rsa(Regs.Num(message), e, n, cipher));
            Assert.NotEqual(message, Regs.ToNum(cipher));
            Assert.Equal(0, HIME.hi_Decrypt_Rsa(cipher, d, n, plain));
            Assert.Equal(message, Regs.ToNum(plain));
        }

        [Fact]
        public void RsaCrtRoundTrip()
        {
            int e = Regs.New(), n = Regs.New(), p = Regs.New(), q = Regs.New(), dp = Regs.New(), dq = Regs.New(), pInvQ = Regs.New();
            int text = Regs.New();
            BigInteger message = BigInteger.Parse("27182818284590452353602874713526624977572");
            // The CRT form yields p, q, dp, dq and pInvQ instead of d; encryption still uses e and
            // n, and Decrypt_RSA_CRT overwrites text with the plaintext.
            Assert.Equal(0, HIME.hi_GenerateRSAKeys_CRT(512, 20, e, n, p, q, dp, dq, pInvQ));
            Assert.Equal(0, HIME.hi_Encrypt_Rsa(Regs.Num(message), e, n, text));
            Assert.Equal(0, HIME.hi_Decrypt_RSA_CRT(p, q, dp, dq, pInvQ, text));
            Assert.Equal(message, Regs.ToNum(text));
        }

        [Fact]
        public void DiffieHellmanSidesAgree()
        {
            int p = Regs.New(), g = Regs.New(), privA = Regs.New(), pubA = Regs.New(), privB = Regs.New(), pubB = Regs.New();
            int sharedA = Regs.New(), sharedB = Regs.New();
            // p is checked with IsPrime_Rb, where 0 means prime.
            Assert.Equal(0, HIME.hi_Dh_GenParams(128, p, g));
            Assert.Equal(0, HIME.hi_IsPrime_Rb(20, p));
            // Each Step1 draws a private value and its public value; the two parties' private
            // values differ, which IsEqual reports as 1.
            Assert.Equal(0, HIME.hi_Dh_Step1(p, g, privA, pubA));
            Assert.Equal(0, HIME.hi_Dh_Step1(p, g, privB, pubB));
            // Each side combines its own private value with the other side's public value, and
            // both land on the same shared value.
            Assert.Equal(0, HIME.hi_Dh_Step2(p, pubB, privA, sharedA));
            Assert.Equal(0, HIME.hi_Dh_Step2(p, pubA, privB, sharedB));
            Assert.Equal(0, HIME.hi_IsEqual(sharedA, sharedB));
            Assert.Equal(1, HIME.hi_IsEqual(privA, privB));
        }

        [Fact]
        public void PrimesAreMadeAndTested()
        {
            // 7919 × 1000003 is about 7.9 × 10^9, above the int range, so the product is formed as
            // a long.
            int r = Regs.New(), prime = Regs.Num(1000003), composite = Regs.Num(7919 * 1000003L);
            // A 130-bit prime needs 17 bytes, since 16 bytes hold only 128 bits; bits count from
            // 0, so bit 129 set (0) and bit 130 clear (1) put the top bit at exactly 129.
            Assert.Equal(0, HIME.hi_GeneratePrime(130, 20, r));
            Assert.Equal((17, 0, 1), (HIME.hi_RegGetLen(r), HIME.hi_IsBitSet(129, r), HIME.hi_IsBitSet(130, r)));
            Assert.Equal(0, HIME.hi_IsPrime_Rb(20, r));
            // ReadPrimes returns how many table primes were loaded; IsPrime_Div depends on this
            // table, and another test in this class shrinks it, so this test loads 1000 itself.
            Assert.Equal(1000, HIME.hi_ReadPrimes(1000));
            Assert.Equal((0, 0, 0, 0), (HIME.hi_IsPrime_Rb(20, prime), HIME.hi_IsPrime_F(20, prime), HIME.hi_IsPrime_Slow(prime), HIME.hi_IsPrime_Div(prime)));
            Assert.Equal((1, 1, 1, 1), (HIME.hi_IsPrime_Rb(20, composite), HIME.hi_IsPrime_F(20, composite), HIME.hi_IsPrime_Slow(composite), HIME.hi_IsPrime_Div(composite)));
        }

        [Fact]
        public void RandomStreamsRepeatAndGoOn()
        {
            int r = Regs.New(), n = Regs.New(), seed = Regs.New(), first = Regs.New(), again = Regs.New(), next = Regs.New(), end = Regs.New();
            int whole = Regs.New(), joined = Regs.New(), e = Regs.Num(65537);
            // 100 random bits take 13 bytes, and the top byte holds only 100 − 96 = 4 bits, so it
            // stays below 16.
            Assert.Equal(0, HIME.hi_GenerateRandom(100, r));
            Assert.Equal(13, HIME.hi_RegGetLen(r));
            Assert.True(HIME.hi_GetRegByte(r, 0) < 16);

            // InitBbs makes a modulus n and a seed; each Bbs call takes a start state and writes
            // the output bits plus an end state.
            Assert.Equal(0, HIME.hi_InitBbs(128, 20, n, seed));
            Assert.Equal(0, HIME.hi_GenerateBbsRandomBits(16, 1, seed, n, first, end));
            // Starting again from seed repeats the first 16 bits; the end state written into whole
            // here is overwritten later.
            Assert.Equal(0, HIME.hi_GenerateBbsRandomBits(16, 1, seed, n, again, whole));
            Assert.Equal(0, HIME.hi_RegCompare(first, again));
            // Passing end as both start and end state continues the stream and saves the new state
            // in place.
            Assert.Equal(0, HIME.hi_GenerateBbsRandomBits(16, 1, end, n, next, end));
            // 32 bits from seed must equal the two 16-bit runs joined, and the state after 32
            // bits, written into r, must equal end.
            Assert.Equal(0, HIME.hi_GenerateBbsRandomBits(32, 1, seed, n, whole, r));
            Assert.Equal(0, HIME.hi_RegConcatReg(first, next, joined));
            Assert.Equal(0, HIME.hi_RegCompare(whole, joined));
            Assert.Equal(0, HIME.hi_IsEqual(end, r));

            // The RSA generator follows the same state rules, here with e = 65537 and the BBS
            // modulus n: two 8-bit runs joined equal one 16-bit run from seed.
            Assert.Equal(0, HIME.hi_GenerateRsaRandombits(8, seed, e, n, first, end));
            Assert.Equal(0, HIME.hi_GenerateRsaRandombits(8, end, e, n, next, end));
            Assert.Equal(0, HIME.hi_GenerateRsaRandombits(16, seed, e, n, whole, r));
            Assert.Equal(0, HIME.hi_RegConcatReg(first, next, joined));
            Assert.Equal(0, HIME.hi_RegCompare(whole, joined));
        }

        [Fact]
        public void SelfTestsPass()
        {
            // Each built-in test-vector check returns 0 on success.
            Assert.Equal((0, 0, 0), (HIME.hi_CheckTestVectors_Aes(), HIME.hi_CheckTestVectors_Md5(), HIME.hi_CheckTestVectors_Sha_1()));
            Assert.Equal((0, 0, 0), (HIME.hi_CheckTestVectors_Sha_256(), HIME.hi_CheckTestVectors_SHA_512(), HIME.hi_CheckTestVectors_Arc4()));
        }

        [Fact]
        public void BadKeysRangesAndTablesAreErrors()
        {
            int shortKey = Regs.New("fifteen bytes!!"), key = Regs.New("sixteen bytes!!!"), r = Regs.New();
            // A 15-byte key is refused, and so is a 41-byte input to the one-block call.
            Assert.True(HIME.hi_Encrypt_Aes_1Block(Regs.New("sixteen bytes!!!"), shortKey, r) < 0);
            Assert.True(HIME.hi_Encrypt_Aes_1Block(Regs.New(Text), key, r) < 0);
            // A message equal to the modulus 3233 is refused.
            Assert.True(HIME.hi_Encrypt_Rsa(Regs.Num(3233), Regs.Num(17), Regs.Num(3233), r) < 0);
            // With an empty prime table IsPrime_Div fails even on 97, and with only 5 primes
            // loaded it also fails on 1000003.
            Assert.Equal(0, HIME.hi_ReadPrimes(0));
            Assert.True(HIME.hi_IsPrime_Div(Regs.Num(97)) < 0);
            Assert.Equal(5, HIME.hi_ReadPrimes(5));
            Assert.True(HIME.hi_IsPrime_Div(Regs.Num(1000003)) < 0);
        }
    }
}
