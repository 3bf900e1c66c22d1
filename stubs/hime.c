/* Stand-in for HIME.dll, the native Windows library that src/HIME.cs wraps and that can't be had
   here. Written from the wrapper's imports and comments and from shared/HIME-stub.md, handing the
   real work to libcrypto (OpenSSL) and zlib. src/HIME.csproj builds it with gcc as libHIME.dll.so,
   which the unchanged DllImport("HIME.dll") loads on Linux. Every argument arrives by reference. */
#include <openssl/bn.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <zlib.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Error codes: each failure returns one and stores it for HI_GETGLOBALERROR. */
enum { E_REG = -1, E_ARG = -2, E_ZERO = -3, E_NEG = -4, E_NOINV = -5, E_MEM = -6, E_FILE = -7,
       E_KEY = -8, E_RANGE = -9, E_NET = -10, E_TABLE = -11, E_EMPTY = -12, E_CRYPTO = -13 };
#define MAXREG (1 << 20)
#define VERSION 1

typedef struct { unsigned char *d; int n, used; } reg_t;
static reg_t *regs;
static int nregs, last_error, options[64][2], noptions;
static BN_CTX *ctx;

__attribute__((constructor)) static void init(void)
{
    regs = calloc(1, sizeof *regs);
    nregs = regs[0].used = 1;
    ctx = BN_CTX_new();
}

static int fail(int e) { if (e < 0) last_error = e; return e; }

/* The register behind handle h, or NULL when it is not allocated. */
static reg_t *reg(int h) { return h >= 0 && h < nregs && regs[h].used ? &regs[h] : NULL; }

/* Makes handles up to h exist (unallocated). */
static int grow(int h)
{
    reg_t *r;
    if (h >= MAXREG) return 0;
    if (h < nregs) return 1;
    if (!(r = realloc(regs, (h + 1) * sizeof *r))) return 0;
    memset(r + nregs, 0, (h + 1 - nregs) * sizeof *r);
    regs = r;
    nregs = h + 1;
    return 1;
}

static int take(int h) { if (!grow(h)) return E_MEM; regs[h].used = 1; regs[h].n = 0; return h; }

/* Stores n bytes from p in register h. */
static int put(int h, const void *p, int n)
{
    reg_t *r = reg(h);
    unsigned char *d;
    if (!r) return E_REG;
    if (!(d = malloc(n ? n : 1))) return E_MEM;
    if (n) memcpy(d, p, n);
    free(r->d);
    r->d = d;
    r->n = n;
    return 0;
}

/* Register h read as an unsigned big-endian number (NULL when not allocated). */
static BIGNUM *num(int h)
{
    reg_t *r = reg(h);
    return r ? BN_bin2bn(r->n ? r->d : (unsigned char *)"", r->n, NULL) : NULL;
}

/* Stores b in register h without leading zero bytes; zero is one 0 byte. */
static int putnum(int h, const BIGNUM *b)
{
    int n = BN_num_bytes(b), e;
    unsigned char *t = malloc(n ? n : 1);
    if (!t) return E_MEM;
    if (n) BN_bn2bin(b, t); else *t = 0, n = 1;
    e = put(h, t, n);
    free(t);
    return e;
}

/* J1 Registers */
int HI_REGALLOCATE(void)
{
    int h = 1;
    while (reg(h)) h++;
    return fail(take(h));
}
int HI_REGALLOCATEMULTIPLE(int *Regs)
{
    int h = 1, i = 0;
    if (*Regs < 1) return fail(E_ARG);
    while (i < *Regs) if (reg(h + i)) h += i + 1, i = 0; else i++;
    for (i = 0; i < *Regs; i++) if (take(h + i) < 0) return fail(E_MEM);
    return h;
}
int HI_REGALLOCATERANGE(int *FirstReg, int *LastReg)
{
    int h;
    if (*FirstReg < 0 || *LastReg < *FirstReg) return fail(E_ARG);
    for (h = *FirstReg; h <= *LastReg; h++) if (!reg(h) && take(h) < 0) return fail(E_MEM);
    return 0;
}
int HI_REGUNALLOCATE(int *Reg)
{
    reg_t *r = reg(*Reg);
    if (!r) return fail(E_REG);
    free(r->d);
    r->d = NULL;
    r->n = 0;
    r->used = *Reg == 0;
    return 0;
}
int HI_REGUNALLOCATERANGE(int *FirstReg, int *LastReg)
{
    int h;
    if (*FirstReg < 0 || *LastReg < *FirstReg) return fail(E_ARG);
    for (h = *FirstReg; h <= *LastReg; h++) if (reg(h)) HI_REGUNALLOCATE(&h);
    return 0;
}
int HI_ISREGALLOCATED(int *Reg) { return reg(*Reg) ? 0 : 1; }
int HI_REGMAXALLOCATED(void)
{
    int h = nregs - 1;
    while (h > 0 && !reg(h)) h--;
    return h;
}
int HI_REGISTER(int *Reg1)
{
    int h, e;
    if (!reg(*Reg1)) return fail(E_REG);
    if ((h = HI_REGALLOCATE()) < 0) return h;
    e = put(h, regs[*Reg1].d, regs[*Reg1].n);
    return e ? fail(e) : h;
}
int HI_COPYREG(int *RegSource, int *RegTarget)
{
    reg_t *r = reg(*RegSource);
    return fail(r ? put(*RegTarget, r->d, r->n) : E_REG);
}
int HI_SWAPREG(int *Reg1, int *Reg2)
{
    reg_t *a = reg(*Reg1), *b = reg(*Reg2), t;
    if (!a || !b) return fail(E_REG);
    t = *a, *a = *b, *b = t;
    return 0;
}
int HI_REGCLEAR(int *Reg) { return fail(put(*Reg, "", 0)); }

/* J2 Text in and out */
int HI_PUTREGADD(char **lAddress, int *Len, int *Reg)
{
    return fail(*Len < 0 ? E_ARG : put(*Reg, *lAddress, strnlen(*lAddress, *Len)));
}
int HI_GETREGADD(int *Reg, char **Address, int *Len)
{
    reg_t *r = reg(*Reg);
    int n;
    if (!r) return fail(E_REG);
    n = r->n < *Len ? r->n : *Len;
    if (n > 0) memcpy(*Address, r->d, n);
    (*Address)[n > 0 ? n : 0] = 0;
    return 0;
}
int HI_REGGETLEN(int *Reg) { reg_t *r = reg(*Reg); return r ? r->n : fail(E_REG); }
int HI_GETREGBYTE(int *Reg, int *index)
{
    reg_t *r = reg(*Reg);
    int i;
    if (!r) return fail(E_REG);
    i = *index < 0 ? r->n + *index : *index;
    return i < 0 || i >= r->n ? fail(E_ARG) : r->d[i];
}

/* J3 Conversions. Hex and binary text: bits per digit, two or eight digits a byte, leading
   zero bytes kept; text of an odd digit count is read with zero digits in front. */
static int digit(int c, int bits)
{
    int v = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'F' ? c - 'A' + 10
          : c >= 'a' && c <= 'f' ? c - 'a' + 10 : 99;
    return v < 1 << bits ? v : -1;
}
static int decode(int in, int out, int bits)
{
    reg_t *r = reg(in);
    int k = 8 / bits, pad, i, j, v, e = 0;
    unsigned char *t;
    if (!r) return fail(E_REG);
    if (!r->n) return fail(E_ARG);
    pad = (k - r->n % k) % k;
    if (!(t = calloc((r->n + pad) / k, 1))) return fail(E_MEM);
    for (i = 0; i < r->n && !e; i++) {
        j = i + pad;
        if ((v = digit(r->d[i], bits)) < 0) e = E_ARG;
        else t[j / k] |= v << (8 - bits * (j % k + 1));
    }
    if (!e) e = put(out, t, (r->n + pad) / k);
    free(t);
    return fail(e);
}
static int encode(int in, int out, int bits)
{
    reg_t *r = reg(in);
    int k = 8 / bits, n, i, e;
    unsigned char zero = 0, *d;
    char *t;
    if (!r) return fail(E_REG);
    n = r->n ? r->n : 1;
    d = r->n ? r->d : &zero;
    if (!(t = malloc(n * k))) return fail(E_MEM);
    for (i = 0; i < n * k; i++)
        t[i] = "0123456789ABCDEF"[d[i / k] >> (8 - bits * (i % k + 1)) & ((1 << bits) - 1)];
    e = put(out, t, n * k);
    free(t);
    return fail(e);
}
int HI_HEX2HUGE(int *RegIn, int *RegOut) { return decode(*RegIn, *RegOut, 4); }
int HI_BIN2HUGE(int *RegIn, int *RegOut) { return decode(*RegIn, *RegOut, 1); }
int HI_HUGE2HEX(int *RegIn, int *RegOut) { return encode(*RegIn, *RegOut, 4); }
int HI_HUGE2BIN(int *RegIn, int *RegOut) { return encode(*RegIn, *RegOut, 1); }
int HI_DEC2HUGE(int *RegIn, int *RegOut)
{
    reg_t *r = reg(*RegIn);
    BIGNUM *b = NULL;
    char *s;
    int i, e;
    if (!r) return fail(E_REG);
    for (i = 0; i < r->n; i++) if (r->d[i] < '0' || r->d[i] > '9') return fail(E_ARG);
    if (!r->n || !(s = strndup((char *)r->d, r->n))) return fail(r->n ? E_MEM : E_ARG);
    e = BN_dec2bn(&b, s) ? putnum(*RegOut, b) : E_MEM;
    free(s);
    BN_free(b);
    return fail(e);
}
int HI_HUGE2DEC(int *RegIn, int *RegOut)
{
    BIGNUM *b = num(*RegIn);
    char *s = b ? BN_bn2dec(b) : NULL;
    int e = !b ? E_REG : s ? put(*RegOut, s, strlen(s)) : E_MEM;
    OPENSSL_free(s);
    BN_free(b);
    return fail(e);
}
static const char B64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
int HI_BASE642HUGE(int *RegIn, int *RegOut)
{
    reg_t *r = reg(*RegIn);
    int i, pad = 0, n, e;
    unsigned char *t;
    if (!r) return fail(E_REG);
    while (pad < 2 && pad < r->n && r->d[r->n - 1 - pad] == '=') pad++;
    if (r->n % 4) return fail(E_ARG);
    for (i = 0; i < r->n - pad; i++) if (!r->d[i] || !strchr(B64, r->d[i])) return fail(E_ARG);
    if (!(t = malloc(r->n / 4 * 3 + 1))) return fail(E_MEM);
    n = EVP_DecodeBlock(t, r->d, r->n);
    e = n < 0 ? E_ARG : put(*RegOut, t, n - pad);
    free(t);
    return fail(e);
}
int HI_HUGE2BASE64(int *RegIn, int *RegOut)
{
    reg_t *r = reg(*RegIn);
    unsigned char *t;
    int e;
    if (!r) return fail(E_REG);
    if (!(t = malloc((r->n + 2) / 3 * 4 + 1))) return fail(E_MEM);
    e = put(*RegOut, t, EVP_EncodeBlock(t, r->d, r->n));
    free(t);
    return fail(e);
}
int HI_TRIMLZEROES(int *RegIn, int *RegOut)
{
    reg_t *r = reg(*RegIn);
    int i = 0;
    if (!r) return fail(E_REG);
    while (i < r->n - 1 && !r->d[i]) i++;
    return fail(put(*RegOut, r->d + i, r->n - i));
}
int HI_BREAKSTRING(int *RegIn, int *CharsInChunk, int *NrOfSpaces, int *ChunksInLine, int *Reg_Result)
{
    reg_t *r = reg(*RegIn);
    int i, k, n = 0, e;
    char *t;
    if (!r) return fail(E_REG);
    if (*CharsInChunk < 1 || *NrOfSpaces < 0 || *ChunksInLine < 0) return fail(E_ARG);
    if (!(t = malloc((size_t)r->n * (*NrOfSpaces + 2) + 1))) return fail(E_MEM);
    for (i = 0; i < r->n; i += k) {
        if (i && *ChunksInLine && i / *CharsInChunk % *ChunksInLine == 0) t[n++] = '\n';
        else if (i) memset(t + n, ' ', *NrOfSpaces), n += *NrOfSpaces;
        k = r->n - i < *CharsInChunk ? r->n - i : *CharsInChunk;
        memcpy(t + n, r->d + i, k);
        n += k;
    }
    e = put(*Reg_Result, t, n);
    free(t);
    return fail(e);
}

/* J4 Arithmetic (and the number theory of J5 that is one BIGNUM call): x, y and z are the
   operands, the result goes to r and, for a quotient and remainder, the remainder to r2. */
static int arith(int op, int *a, int *b, int *c, int *r, int *r2)
{
    BIGNUM *x = num(*a), *y = b ? num(*b) : BN_new(), *z = c ? num(*c) : BN_new();
    BIGNUM *s = BN_new(), *t = BN_new();
    int e = 0;
    if (!x || !y || !z) e = E_REG;
    else switch (op) {
    case '+': BN_add(s, x, y); break;
    case '-': if (BN_cmp(y, x) > 0) e = E_NEG; else BN_sub(s, x, y); break;
    case '*': BN_mul(s, x, y, ctx); break;
    case '/': if (BN_is_zero(y)) e = E_ZERO; else BN_div(s, t, x, y, ctx); break;
    case '%': if (BN_is_zero(y)) e = E_ZERO; else BN_mod(s, x, y, ctx); break;
    case 'i': BN_add(s, x, BN_value_one()); break;
    case 'd': if (BN_is_zero(x)) e = E_NEG; else BN_sub(s, x, BN_value_one()); break;
    case 'q': BN_sqr(s, x, ctx); break;
    case '2': BN_lshift1(s, x); break;
    case 'h': BN_rshift1(s, x); BN_set_word(t, BN_is_odd(x)); break;
    case '^': BN_exp(s, x, y, ctx); break;
    case 'p': if (BN_is_zero(z)) e = E_ZERO; else BN_mod_exp(s, x, y, z, ctx); break;
    case 'g': BN_gcd(s, x, y, ctx); break;
    case 'm': if (!BN_mod_inverse(s, x, y, ctx)) e = E_NOINV; break;
    }
    if (!e) e = putnum(*r, s);
    if (!e && r2) e = putnum(*r2, t);
    BN_free(x), BN_free(y), BN_free(z), BN_free(s), BN_free(t);
    return fail(e);
}
int HI_ADD(int *Reg1, int *Reg2, int *Reg_Result) { return arith('+', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_SUB(int *Reg1, int *Reg2, int *Reg_Result) { return arith('-', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_MUL(int *Reg1, int *Reg2, int *Reg_Result) { return arith('*', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_DIV(int *Reg1, int *Reg2, int *Reg_Quot, int *Reg_Rem) { return arith('/', Reg1, Reg2, NULL, Reg_Quot, Reg_Rem); }
int HI_MOD(int *Reg1, int *Reg2, int *Reg_Result) { return arith('%', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_INCR(int *Reg1, int *Reg_Result) { return arith('i', Reg1, NULL, NULL, Reg_Result, NULL); }
int HI_DECR(int *Reg1, int *Reg_Result) { return arith('d', Reg1, NULL, NULL, Reg_Result, NULL); }
int HI_SQUARE(int *Reg1, int *Reg_Result) { return arith('q', Reg1, NULL, NULL, Reg_Result, NULL); }
int HI_MULBY2(int *Reg1, int *Reg_Result) { return arith('2', Reg1, NULL, NULL, Reg_Result, NULL); }
int HI_DIVBY2(int *Reg1, int *Reg_Quot, int *Reg_Rem) { return arith('h', Reg1, NULL, NULL, Reg_Quot, Reg_Rem); }
int HI_POW(int *Reg1, int *Reg2, int *Reg_Result) { return arith('^', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_POWMOD(int *Reg1, int *Reg2, int *Reg3, int *Reg_Result) { return arith('p', Reg1, Reg2, Reg3, Reg_Result, NULL); }

/* J22 Library status */
int HI_VERSION(void) { return VERSION; }
int HI_GETGLOBALERROR(void) { return last_error; }
static int *option(int o, int add)
{
    int i;
    for (i = 0; i < noptions; i++) if (options[i][0] == o) return &options[i][1];
    if (!add || noptions == 64) return NULL;
    options[noptions][0] = o;
    return &options[noptions++][1];
}
int HI_SETOPTION(int *Option, int *Param)
{
    int *p = option(*Option, 1);
    if (!p) return fail(E_MEM);
    *p = *Param;
    return 0;
}
int HI_GETOPTION(int *Option, int *Param) { int *p = option(*Option, 0); return p ? *p : 0; }
