/* Stand-in for HIME.dll, the native Windows library that src/HIME.cs wraps and that can't be had
   here. Written from the wrapper's imports and comments and from shared/HIME-stub.md, handing the
   real work to libcrypto (OpenSSL) and zlib. src/HIME.csproj builds it with gcc as libHIME.dll.so,
   which the unchanged DllImport("HIME.dll") loads on Linux. Every argument arrives by reference. */
#define _GNU_SOURCE
#include <openssl/bn.h>
#include <openssl/crypto.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <zlib.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>
#include <limits.h>
#include <errno.h>
#include <dlfcn.h>
#include <netdb.h>
#include <poll.h>
#include <unistd.h>
#include <sys/socket.h>

/* Error codes: each failure returns one and stores it for HI_GETGLOBALERROR. */
enum { E_REG = -1, E_ARG = -2, E_ZERO = -3, E_NEG = -4, E_NOINV = -5, E_MEM = -6, E_FILE = -7,
       E_KEY = -8, E_RANGE = -9, E_NET = -10, E_TABLE = -11, E_EMPTY = -12, E_CRYPTO = -13 };
#define MAXREG (1 << 20)
#define VERSION 1

typedef struct { unsigned char *d; int n, used; } reg_t;
static reg_t *regs;
static int nregs, last_error, options[64][2], noptions;
static BN_CTX *ctx;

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

/* Allocates handle h, empty. */
static int take(int h) { if (!grow(h)) return E_MEM; regs[h].used = 1; return put(h, "", 0) ? E_MEM : h; }

__attribute__((constructor)) static void init(void)
{
    regs = calloc(1, sizeof *regs);
    nregs = 1;
    ctx = BN_CTX_new();
    take(0);
}

/* Register h read as an unsigned big-endian number (NULL when not allocated). */
static BIGNUM *num(int h)
{
    reg_t *r = reg(h);
    return r ? BN_bin2bn(r->d, r->n, NULL) : NULL;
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
    put(*Reg, "", 0);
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
    n = r->n < *Len ? r->n : *Len > 0 ? *Len : 0;
    memcpy(*Address, r->d, n);
    (*Address)[n] = 0;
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

/* J5 Number theory */
int HI_GCD(int *Reg1, int *Reg2, int *Reg_Result) { return arith('g', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_MODINV(int *Reg1, int *Reg2, int *Reg_Result) { return arith('m', Reg1, Reg2, NULL, Reg_Result, NULL); }
int HI_EXTEUCLIDALGO(int *Reg_A, int *Reg_B, int *ForcePositiveResults, int *Reg_GCD, int *Reg_x,
                     int *Reg_y, int *Sign_x, int *Sign_y)
{
    /* v holds the remainders, the x and the y of the last two steps */
    BIGNUM *a = num(*Reg_A), *b = num(*Reg_B), *q = BN_new(), *t = BN_new(), *v[6];
    int i, e = 0;
    if (!a || !b) { BN_free(a), BN_free(b), BN_free(q), BN_free(t); return fail(E_REG); }
    for (i = 0; i < 6; i++) v[i] = BN_new();
    BN_copy(v[0], a), BN_copy(v[1], b), BN_one(v[2]), BN_one(v[5]);
    while (!BN_is_zero(v[1])) {
        BN_div(q, NULL, v[0], v[1], ctx);
        for (i = 0; i < 6; i += 2) {
            BN_mul(t, q, v[i + 1], ctx);
            BN_sub(v[i], v[i], t);
            BN_swap(v[i], v[i + 1]);
        }
    }
    if (*ForcePositiveResults && (!BN_nnmod(v[2], v[2], b, ctx) || !BN_nnmod(v[4], v[4], a, ctx))) e = E_ZERO;
    *Sign_x = BN_is_negative(v[2]), *Sign_y = BN_is_negative(v[4]);
    BN_set_negative(v[2], 0), BN_set_negative(v[4], 0);
    if (!e) e = putnum(*Reg_GCD, v[0]);
    if (!e) e = putnum(*Reg_x, v[2]);
    if (!e) e = putnum(*Reg_y, v[4]);
    for (i = 0; i < 6; i++) BN_free(v[i]);
    BN_free(a), BN_free(b), BN_free(q), BN_free(t);
    return fail(e);
}

/* J7 Comparison (and the predicates of J5 and J6): 0 for yes, 1 for no. */
static int is(int op, int *a, int *b, int bit)
{
    BIGNUM *x = num(*a), *y = b ? num(*b) : BN_new(), *g = BN_new();
    int e;
    if (!x || !y) e = E_REG;
    else if (op == '=') e = BN_cmp(x, y) != 0;
    else if (op == '!') e = BN_cmp(x, y) == 0;
    else if (op == '<') e = BN_cmp(x, y) >= 0;
    else if (op == 'o') e = !BN_is_odd(x);
    else if (op == 'z') e = !BN_is_zero(x);
    else if (op == 'b') e = bit < 0 ? E_ARG : !BN_is_bit_set(x, bit);
    else e = !BN_gcd(g, x, y, ctx) || !BN_is_one(g);
    BN_free(x), BN_free(y), BN_free(g);
    return fail(e);
}
int HI_ISEQUAL(int *Reg1, int *Reg2) { return is('=', Reg1, Reg2, 0); }
int HI_ISNOTEQUAL(int *Reg1, int *Reg2) { return is('!', Reg1, Reg2, 0); }
int HI_ISLESS(int *Reg1, int *Reg2) { return is('<', Reg1, Reg2, 0); }
int HI_ISODD(int *Reg1) { return is('o', Reg1, NULL, 0); }
int HI_ISZERO(int *Reg1) { return is('z', Reg1, NULL, 0); }
int HI_ISBITSET(int *Bitnr, int *Reg) { return is('b', Reg, NULL, *Bitnr); }
int HI_ISRELPRIME(int *Reg1, int *Reg2) { return is('r', Reg1, Reg2, 0); }
int HI_REGCOMPARE(int *Reg1, int *Reg2)
{
    reg_t *a = reg(*Reg1), *b = reg(*Reg2);
    int n, c;
    if (!a || !b) return fail(E_REG);
    n = a->n < b->n ? a->n : b->n;
    c = n ? memcmp(a->d, b->d, n) : 0;
    if (!c) c = a->n - b->n;
    return c == 0 ? 0 : c > 0 ? 1 : 2;
}

/* J6 Bits: And, Or, Xor and Not byte by byte, aligned at the lowest byte. */
static int bytewise(int op, int *a, int *b, int *res)
{
    reg_t *x = reg(*a), *y = b ? reg(*b) : x;
    int n, i, e;
    unsigned char *t, u, v;
    if (!x || !y) return fail(E_REG);
    n = x->n > y->n ? x->n : y->n;
    if (!(t = malloc(n ? n : 1))) return fail(E_MEM);
    for (i = 1; i <= n; i++) {
        u = i <= x->n ? x->d[x->n - i] : 0;
        v = i <= y->n ? y->d[y->n - i] : 0;
        t[n - i] = op == '&' ? u & v : op == '|' ? u | v : op == '^' ? u ^ v : ~u;
    }
    e = put(*res, t, n);
    free(t);
    return fail(e);
}
int HI_AND(int *Reg1, int *Reg2, int *Reg_Result) { return bytewise('&', Reg1, Reg2, Reg_Result); }
int HI_OR(int *Reg1, int *Reg2, int *Reg_Result) { return bytewise('|', Reg1, Reg2, Reg_Result); }
int HI_XOR(int *Reg1, int *Reg2, int *Reg_Result) { return bytewise('^', Reg1, Reg2, Reg_Result); }
int HI_NOT(int *Reg, int *Reg_Result) { return bytewise('~', Reg, NULL, Reg_Result); }
/* op 0 clears, 1 sets, 2 toggles bit Bitnr (bit 0 is the lowest). */
static int bit(int op, int *Bitnr, int *Reg, int *Reg_Result)
{
    BIGNUM *x = num(*Reg);
    int e = 0, set;
    if (!x) return fail(E_REG);
    if (*Bitnr < 0) e = E_ARG;
    else {
        set = BN_is_bit_set(x, *Bitnr);
        if (op == 1 || (op == 2 && !set)) BN_set_bit(x, *Bitnr);
        else if (set) BN_clear_bit(x, *Bitnr);
        e = putnum(*Reg_Result, x);
    }
    BN_free(x);
    return fail(e);
}
int HI_BITCLEAR(int *Bitnr, int *Reg, int *Reg_Result) { return bit(0, Bitnr, Reg, Reg_Result); }
int HI_BITSET(int *Bitnr, int *Reg, int *Reg_Result) { return bit(1, Bitnr, Reg, Reg_Result); }
int HI_BITTOGGLE(int *Bitnr, int *Reg, int *Reg_Result) { return bit(2, Bitnr, Reg, Reg_Result); }

/* J8 Byte work */
int HI_REGCONCATBYTE(int *Reg, int *Val)
{
    reg_t *r = reg(*Reg);
    unsigned char *d;
    if (!r) return fail(E_REG);
    if (*Val < 0 || *Val > 255) return fail(E_ARG);
    if (!(d = realloc(r->d, r->n + 1))) return fail(E_MEM);
    d[r->n++] = *Val;
    r->d = d;
    return 0;
}
int HI_REGCONCATREG(int *Reg1, int *Reg2, int *Reg3)
{
    reg_t *a = reg(*Reg1), *b = reg(*Reg2);
    unsigned char *t;
    int e;
    if (!a || !b) return fail(E_REG);
    if (!(t = malloc(a->n + b->n + 1))) return fail(E_MEM);
    if (a->n) memcpy(t, a->d, a->n);
    if (b->n) memcpy(t + a->n, b->d, b->n);
    e = put(*Reg3, t, a->n + b->n);
    free(t);
    return fail(e);
}
int HI_REGSPLIT(int *RegIn, int *Bytes, int *RegL, int *RegR)
{
    reg_t *r = reg(*RegIn);
    unsigned char *t;
    int n, e;
    if (!r) return fail(E_REG);
    if (*Bytes < 0 || *Bytes > r->n) return fail(E_ARG);
    n = r->n;
    if (!(t = malloc(n + 1))) return fail(E_MEM);
    if (n) memcpy(t, r->d, n);
    e = put(*RegL, t, *Bytes);
    if (!e) e = put(*RegR, t + *Bytes, n - *Bytes);
    free(t);
    return fail(e);
}
int HI_REGREVERSE(int *Reg1, int *Reg_Result)
{
    reg_t *r = reg(*Reg1);
    unsigned char *t;
    int i, e;
    if (!r) return fail(E_REG);
    if (!(t = malloc(r->n + 1))) return fail(E_MEM);
    for (i = 0; i < r->n; i++) t[i] = r->d[r->n - 1 - i];
    e = put(*Reg_Result, t, r->n);
    free(t);
    return fail(e);
}
int HI_REGCHANGEENDIAN(int *Reg1, int *Reg_Result) { return HI_REGREVERSE(Reg1, Reg_Result); }

/* J9 Records: each field is its length (4 bytes, big-endian) and then its bytes. Finds field i
   (its offset and length), or counts the fields when i < 0. */
static int field(reg_t *r, int i, int *off, int *len)
{
    int p = 0, k = 0, n;
    while (p < r->n) {
        if (r->n - p < 4) return E_ARG;
        n = r->d[p] << 24 | r->d[p + 1] << 16 | r->d[p + 2] << 8 | r->d[p + 3];
        if (n < 0 || n > r->n - p - 4) return E_ARG;
        if (k++ == i) { *off = p + 4, *len = n; return 0; }
        p += 4 + n;
    }
    return i < 0 ? k : E_ARG;
}
int HI_REC_ADDFIELD(int *Fld, int *Rec)
{
    reg_t *f = reg(*Fld), *r = reg(*Rec);
    unsigned char *d;
    int n, i;
    if (!f || !r) return fail(E_REG);
    n = f->n;
    if (!(d = realloc(r->d, r->n + 4 + n))) return fail(E_MEM);
    r->d = d;
    for (i = 0; i < 4; i++) d[r->n + i] = n >> (24 - 8 * i);
    if (n) memcpy(d + r->n + 4, f->d, n);
    r->n += 4 + n;
    return 0;
}
int HI_REC_GETNRFIELDS(int *Rec)
{
    reg_t *r = reg(*Rec);
    return fail(r ? field(r, -1, NULL, NULL) : E_REG);
}
int HI_REC_GETFIELD(int *Rec, int *Index, int *Fld)
{
    reg_t *r = reg(*Rec);
    int off, len, e;
    if (!r) return fail(E_REG);
    if (*Index < 0) return fail(E_ARG);
    e = field(r, *Index, &off, &len);
    return fail(e ? e : put(*Fld, r->d + off, len));
}

/* Reads the k registers whose handles follow into b; E_REG when one is not allocated. */
static int load(BIGNUM **b, int k, ...)
{
    va_list ap;
    int i, e = 0;
    va_start(ap, k);
    for (i = 0; i < k; i++) if (!(b[i] = num(*va_arg(ap, int *)))) e = E_REG;
    va_end(ap);
    return e;
}
/* Stores b[0..k-1] in the registers whose handles follow. */
static int store(BIGNUM **b, int k, ...)
{
    va_list ap;
    int i, e = 0;
    va_start(ap, k);
    for (i = 0; i < k; i++) { int h = *va_arg(ap, int *); if (!e) e = putnum(h, b[i]); }
    va_end(ap);
    return e;
}
static BIGNUM **fresh(BIGNUM **b, int k) { int i; for (i = 0; i < k; i++) b[i] = BN_new(); return b; }
static void drop(BIGNUM **b, int k) { while (k--) BN_free(b[k]); }

/* J11 Hashes: kind 0 CRC32 (4 bytes, big-endian), 1 MD5, 2 SHA-1, 3 SHA-256, 4 SHA-512. */
static int digest(int kind, const unsigned char *p, int n, unsigned char *out)
{
    const EVP_MD *(*md[])(void) = { NULL, EVP_md5, EVP_sha1, EVP_sha256, EVP_sha512 };
    unsigned int len, i;
    uLong c;
    if (kind) return EVP_Digest(p, n, out, &len, md[kind](), NULL) ? (int)len : E_CRYPTO;
    c = crc32(0, p, n);
    for (i = 0; i < 4; i++) out[i] = c >> (24 - 8 * i);
    return 4;
}
static int hash(int kind, int *RegIn, int *RegOut)
{
    reg_t *r = reg(*RegIn);
    unsigned char t[EVP_MAX_MD_SIZE];
    int n;
    if (!r) return fail(E_REG);
    n = digest(kind, r->d, r->n, t);
    return fail(n < 0 ? n : put(*RegOut, t, n));
}
int HI_HASH_CRC32(int *RegIn, int *RegOut) { return hash(0, RegIn, RegOut); }
int HI_HASH_MD5(int *RegIn, int *RegOut) { return hash(1, RegIn, RegOut); }
int HI_HASH_SHA_1(int *RegIn, int *RegOut) { return hash(2, RegIn, RegOut); }
int HI_HASH_SHA_256(int *RegIn, int *RegOut) { return hash(3, RegIn, RegOut); }
int HI_HASH_SHA_512(int *RegIn, int *RegOut) { return hash(4, RegIn, RegOut); }

/* J12 AES-128: mode 0 one block, 1 ECB with PKCS#7 padding, 2 CBC with PKCS#7 padding. */
static int aes(int enc, int mode, const unsigned char *key, const unsigned char *iv,
               const unsigned char *in, int n, unsigned char *out)
{
    EVP_CIPHER_CTX *c = EVP_CIPHER_CTX_new();
    int len = 0, end = 0;
    int ok = c && EVP_CipherInit_ex(c, mode == 2 ? EVP_aes_128_cbc() : EVP_aes_128_ecb(), NULL, key, iv, enc)
             && EVP_CIPHER_CTX_set_padding(c, mode != 0) && EVP_CipherUpdate(c, out, &len, in, n)
             && EVP_CipherFinal_ex(c, out + len, &end);
    EVP_CIPHER_CTX_free(c);
    return ok ? len + end : E_CRYPTO;
}
/* CBC encryption writes the IV and then the cipher; CBC decryption reads the IV from the front. */
static int cipher(int enc, int mode, int *in, int *key, int *iv, int *out)
{
    reg_t *r = reg(*in), *k = reg(*key), *v = iv ? reg(*iv) : NULL;
    const unsigned char *data = r ? r->d : NULL, *ivp = v ? v->d : NULL;
    int n = r ? r->n : 0, off = 0, e;
    unsigned char *t;
    if (!r || !k || (iv && !v)) return fail(E_REG);
    if (k->n != 16 || (v && v->n != 16)) return fail(E_KEY);
    if ((mode == 0 && n != 16) || (mode == 2 && !enc && n < 16)) return fail(E_ARG);
    if (mode == 2 && !enc) ivp = data, data += 16, n -= 16;
    if (!(t = malloc(n + 48))) return fail(E_MEM);
    if (mode == 2 && enc) memcpy(t, ivp, 16), off = 16;
    n = aes(enc, mode, k->d, ivp, data, n, t + off);
    e = n < 0 ? n : put(*out, t, n + off);
    free(t);
    return fail(e);
}
int HI_ENCRYPT_AES_1BLOCK(int *Reg_Plain, int *Reg_Key, int *Reg_Cipher) { return cipher(1, 0, Reg_Plain, Reg_Key, NULL, Reg_Cipher); }
int HI_DECRYPT_AES_1BLOCK(int *Reg_Cipher, int *Reg_Key, int *Reg_Plain) { return cipher(0, 0, Reg_Cipher, Reg_Key, NULL, Reg_Plain); }
int HI_ENCRYPT_AES_ECB(int *Reg_Plain, int *Reg_Key, int *Reg_Cipher) { return cipher(1, 1, Reg_Plain, Reg_Key, NULL, Reg_Cipher); }
int HI_DECRYPT_AES_ECB(int *Reg_Cipher, int *Reg_Key, int *Reg_Plain) { return cipher(0, 1, Reg_Cipher, Reg_Key, NULL, Reg_Plain); }
int HI_ENCRYPT_AES_CBC(int *Reg_Plain, int *Reg_Key, int *Reg_IV, int *Reg_Cipher) { return cipher(1, 2, Reg_Plain, Reg_Key, Reg_IV, Reg_Cipher); }
int HI_DECRYPT_AES_CBC(int *Reg_Cipher, int *Reg_Key, int *Reg_Plain) { return cipher(0, 2, Reg_Cipher, Reg_Key, NULL, Reg_Plain); }

/* J13 ARC4: the keystream after its first `discard` bytes, XORed onto the input. */
static void arc4(const unsigned char *key, int kn, int discard, const unsigned char *in, int n, unsigned char *out)
{
    unsigned char s[256], x;
    int i, j = 0, k;
    for (i = 0; i < 256; i++) s[i] = i;
    for (i = 0; i < 256; i++) j = (j + s[i] + key[i % kn]) & 255, x = s[i], s[i] = s[j], s[j] = x;
    for (i = j = 0, k = -discard; k < n; k++) {
        i = (i + 1) & 255, j = (j + s[i]) & 255, x = s[i], s[i] = s[j], s[j] = x;
        if (k >= 0) out[k] = in[k] ^ s[(s[i] + s[j]) & 255];
    }
}
int HI_ENCRYPT_ARC4(int *Reg_Plain, int *Reg_Key, int *Reg_Cipher, int *BytesToDiscard)
{
    reg_t *r = reg(*Reg_Plain), *k = reg(*Reg_Key);
    unsigned char *t;
    int e;
    if (!r || !k) return fail(E_REG);
    if (!k->n) return fail(E_KEY);
    if (*BytesToDiscard < 0) return fail(E_ARG);
    if (!(t = malloc(r->n + 1))) return fail(E_MEM);
    arc4(k->d, k->n, *BytesToDiscard, r->d, r->n, t);
    e = put(*Reg_Cipher, t, r->n);
    free(t);
    return fail(e);
}
int HI_DECRYPT_ARC4(int *Reg_Cipher, int *Reg_Key, int *Reg_Plain, int *BytesToDiscard)
{
    return HI_ENCRYPT_ARC4(Reg_Cipher, Reg_Key, Reg_Plain, BytesToDiscard);
}

/* J17 Primes. Miller-Rabin (Fermat when fermat != 0) with `tests` random bases: 1 when n is
   probably prime. */
static int probable(const BIGNUM *n, int tests, int fermat)
{
    BIGNUM *b[4], *m, *d, *a, *x;
    int s = 0, i, j, r = 1;
    if (BN_num_bits(n) <= 2) return BN_get_word(n) >= 2;
    if (!BN_is_odd(n)) return 0;
    fresh(b, 4), m = b[0], d = b[1], a = b[2], x = b[3];
    BN_sub(m, n, BN_value_one());
    while (!BN_is_bit_set(m, s)) s++;
    BN_rshift(d, m, s);
    for (i = 0; i < tests && r; i++) {
        BN_sub_word(BN_copy(x, n), 3);
        BN_rand_range(a, x);
        BN_add_word(a, 2);
        BN_mod_exp(x, a, fermat ? m : d, n, ctx);
        if (fermat) r = BN_is_one(x);
        else if (!BN_is_one(x)) {
            for (j = 1; j < s && BN_cmp(x, m); j++) BN_mod_sqr(x, x, n, ctx);
            r = !BN_cmp(x, m);
        }
    }
    drop(b, 4);
    return r;
}
/* A random prime of exactly `bits` bits (the top two bits set when two != 0, so that a product
   of two has twice the bits), = 3 mod 4 when blum != 0. */
static int prime(BIGNUM *p, int bits, int tests, int two, int blum)
{
    if (bits < 2 || tests < 1) return E_ARG;
    do {
        if (!BN_rand(p, bits, two ? BN_RAND_TOP_TWO : BN_RAND_TOP_ONE, BN_RAND_BOTTOM_ODD)) return E_CRYPTO;
        if (blum) BN_set_bit(p, 1);
    } while (!probable(p, tests, 0));
    return 0;
}
int HI_GENERATEPRIME(int *LengthBits, int *PrimeTests, int *Reg_Result)
{
    BIGNUM *p = BN_new();
    int e = prime(p, *LengthBits, *PrimeTests, 0, 0);
    if (!e) e = putnum(*Reg_Result, p);
    BN_free(p);
    return fail(e);
}
static int test(int *Tests, int *Reg1, int fermat)
{
    BIGNUM *n = num(*Reg1);
    int e = !n ? E_REG : *Tests < 1 ? E_ARG : !probable(n, *Tests, fermat);
    BN_free(n);
    return fail(e);
}
int HI_ISPRIME_RB(int *Tests, int *Reg1) { return test(Tests, Reg1, 0); }
int HI_ISPRIME_F(int *Tests, int *Reg1) { return test(Tests, Reg1, 1); }
/* Trial division of n > 1 by d: 0 when n is prime (d is n, or d*d > n), 1 when d divides n,
   2 when undecided. */
static int trial(const BIGNUM *n, BN_ULONG d, BIGNUM *t)
{
    if (BN_mod_word(n, d) == 0) return !BN_is_word(n, d);
    BN_set_word(t, d);
    BN_sqr(t, t, ctx);
    return BN_cmp(t, n) > 0 ? 0 : 2;
}
static unsigned long *table;
static int ntable;
int HI_ISPRIME_SLOW(int *Reg1)
{
    BIGNUM *n = num(*Reg1), *t = BN_new();
    BN_ULONG d;
    int e = !n ? E_REG : BN_num_bits(n) <= 1 ? 1 : 2;
    for (d = 2; e == 2; d += d == 2 ? 1 : 2) e = trial(n, d, t);
    BN_free(n), BN_free(t);
    return fail(e);
}
int HI_ISPRIME_DIV(int *Reg1)
{
    BIGNUM *n = num(*Reg1), *t = BN_new();
    int i, e = !n ? E_REG : BN_num_bits(n) <= 1 ? 1 : 2;
    for (i = 0; i < ntable && e == 2; i++) e = trial(n, table[i], t);
    BN_free(n), BN_free(t);
    return fail(e == 2 ? E_TABLE : e);
}
/* Reads up to PrimesToRead primes from primes.txt beside this library. */
int HI_READPRIMES(int *PrimesToRead)
{
    Dl_info info;
    char path[4096], *slash;
    unsigned long v, *t;
    FILE *f;
    if (*PrimesToRead < 0) return fail(E_ARG);
    if (!dladdr((void *)HI_READPRIMES, &info) || strlen(info.dli_fname) > sizeof path - 16) return fail(E_FILE);
    strcpy(path, info.dli_fname);
    slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "primes.txt");
    if (!(f = fopen(path, "r"))) return fail(E_FILE);
    for (ntable = 0; ntable < *PrimesToRead && fscanf(f, "%lu", &v) == 1; table[ntable++] = v)
        if (ntable % 1024 == 0) {
            if (!(t = realloc(table, (ntable + 1024) * sizeof *t))) break;
            table = t;
        }
    fclose(f);
    return ntable;
}

/* J14, J15 RSA: b = p, q, n, e, d for primes of bits/2 bits each and e = 65537. */
static int rsakeys(int bits, int tests, BIGNUM **b)
{
    BIGNUM *phi = BN_new(), *t = BN_new();
    int e = bits < 16 ? E_ARG : 0;
    BN_set_word(b[3], 65537);
    while (!e) {
        if ((e = prime(b[0], bits / 2, tests, 1, 0)) || (e = prime(b[1], bits / 2, tests, 1, 0))) break;
        BN_mul(b[2], b[0], b[1], ctx);
        BN_sub(phi, b[0], BN_value_one());
        BN_sub(t, b[1], BN_value_one());
        BN_mul(phi, phi, t, ctx);
        if (BN_cmp(b[0], b[1]) && BN_mod_inverse(b[4], b[3], phi, ctx)) break;
    }
    BN_free(phi), BN_free(t);
    return e;
}
int HI_GENERATERSAKEYS(int *BitLength, int *PrimeTests, int *Reg_he, int *Reg_hd, int *Reg_Modul)
{
    BIGNUM *b[5];
    int e = rsakeys(*BitLength, *PrimeTests, fresh(b, 5));
    if (!e) e = store(b + 2, 3, Reg_Modul, Reg_he, Reg_hd);
    drop(b, 5);
    return fail(e);
}
int HI_GENERATERSAKEYS_CRT(int *BitLength, int *PrimeTests, int *Reg_he, int *Reg_Modul, int *Reg_hp,
                           int *Reg_hq, int *Reg_hdp, int *Reg_hdq, int *Reg_hPInvQ)
{
    BIGNUM *b[8];
    int e = rsakeys(*BitLength, *PrimeTests, fresh(b, 8));
    if (!e) {
        BN_sub(b[5], b[0], BN_value_one()), BN_mod(b[5], b[4], b[5], ctx);
        BN_sub(b[6], b[1], BN_value_one()), BN_mod(b[6], b[4], b[6], ctx);
        BN_mod_inverse(b[7], b[0], b[1], ctx);
        e = store(b, 4, Reg_hp, Reg_hq, Reg_Modul, Reg_he);
        if (!e) e = store(b + 5, 3, Reg_hdp, Reg_hdq, Reg_hPInvQ);
    }
    drop(b, 8);
    return fail(e);
}
int HI_ENCRYPT_RSA(int *Reg_Plain, int *Reg_he, int *Reg_hModul, int *Reg_Cipher)
{
    BIGNUM *b[2];
    int e = load(b, 2, Reg_Plain, Reg_hModul);
    if (!e && BN_cmp(b[0], b[1]) >= 0) e = E_RANGE;
    drop(b, 2);
    return e ? fail(e) : arith('p', Reg_Plain, Reg_he, Reg_hModul, Reg_Cipher, NULL);
}
int HI_DECRYPT_RSA(int *Reg_Cipher, int *Reg_hd, int *Reg_hModul, int *Reg_Plain)
{
    return arith('p', Reg_Cipher, Reg_hd, Reg_hModul, Reg_Plain, NULL);
}
/* m1 = c^dp mod p, m2 = c^dq mod q, m = m1 + p * ((m2 - m1) * p^-1 mod q). */
int HI_DECRYPT_RSA_CRT(int *Reg_p, int *Reg_q, int *Reg_dp, int *Reg_dq, int *Reg_PInvQ, int *Reg_Plain)
{
    BIGNUM *b[8];
    int e = load(b, 6, Reg_p, Reg_q, Reg_dp, Reg_dq, Reg_PInvQ, Reg_Plain);
    fresh(b + 6, 2);
    if (!e && (BN_is_zero(b[0]) || BN_is_zero(b[1]))) e = E_ZERO;
    if (!e) {
        BN_mod_exp(b[6], b[5], b[2], b[0], ctx);
        BN_mod_exp(b[7], b[5], b[3], b[1], ctx);
        BN_mod_sub(b[7], b[7], b[6], b[1], ctx);
        BN_mod_mul(b[7], b[7], b[4], b[1], ctx);
        BN_mul(b[7], b[7], b[0], ctx);
        BN_add(b[7], b[7], b[6]);
        e = putnum(*Reg_Plain, b[7]);
    }
    drop(b, 8);
    return fail(e);
}

/* J16 Diffie-Hellman: a safe prime p = 2q + 1 and the least g with g^q != 1 mod p, which
   generates the whole group. */
int HI_DH_GENPARAMS(int *BitLength, int *RegP, int *RegG)
{
    BIGNUM *b[4];
    int e = 0;
    fresh(b, 4);
    if (*BitLength < 3 || !BN_generate_prime_ex2(b[0], *BitLength, 1, NULL, NULL, NULL, ctx)) e = E_ARG;
    else {
        BN_rshift1(b[2], b[0]);
        BN_set_word(b[1], 2);
        while (BN_mod_exp(b[3], b[1], b[2], b[0], ctx) && BN_is_one(b[3])) BN_add_word(b[1], 1);
        e = store(b, 2, RegP, RegG);
    }
    drop(b, 4);
    return fail(e);
}
/* Priv is random in [2, p - 2]; Pub = G^Priv mod P. */
int HI_DH_STEP1(int *RegP, int *RegG, int *Priv, int *Pub)
{
    BIGNUM *b[3];
    int e = load(b, 1, RegP);
    fresh(b + 1, 2);
    if (!e && BN_num_bits(b[0]) < 3) e = E_ARG;
    if (!e) {
        BN_sub_word(BN_copy(b[1], b[0]), 3);
        BN_rand_range(b[2], b[1]);
        BN_add_word(b[2], 2);
        e = putnum(*Priv, b[2]);
    }
    drop(b, 3);
    return e ? fail(e) : arith('p', RegG, Priv, RegP, Pub, NULL);
}
int HI_DH_STEP2(int *RegP, int *Pub, int *Priv, int *Shared) { return arith('p', Pub, Priv, RegP, Shared, NULL); }

/* J18 Random */
int HI_GENERATERANDOM(int *LengthBits, int *Reg_Result)
{
    int n = (*LengthBits + 7) / 8, e;
    unsigned char *t;
    if (*LengthBits < 1) return fail(E_ARG);
    if (!(t = malloc(n))) return fail(E_MEM);
    e = RAND_bytes(t, n) == 1 ? 0 : E_CRYPTO;
    t[0] &= 0xFF >> (8 * n - *LengthBits);
    if (!e) e = put(*Reg_Result, t, n);
    free(t);
    return fail(e);
}
/* n = p * q for primes p, q = 3 mod 4; the seed is random, coprime to n and above 1. */
int HI_INITBBS(int *BitLength, int *PrimeTests, int *Reg_Modul, int *Reg_Seed)
{
    BIGNUM *b[5];
    int e = 0;
    fresh(b, 5);
    do e = prime(b[0], *BitLength / 2, *PrimeTests, 1, 1) || prime(b[1], *BitLength / 2, *PrimeTests, 1, 1) ? E_ARG : 0;
    while (!e && !BN_cmp(b[0], b[1]));
    if (!e) {
        BN_mul(b[2], b[0], b[1], ctx);
        do BN_rand_range(b[3], b[2]), BN_gcd(b[4], b[3], b[2], ctx);
        while (!BN_is_one(b[4]) || BN_num_bits(b[3]) < 2);
        e = store(b + 2, 2, Reg_Modul, Reg_Seed);
    }
    drop(b, 5);
    return fail(e);
}
/* From the start seed: x = x^ex mod n, the k lowest bits of each x (highest first) until
   `bytes` bytes are full; the last x is the end seed, so that the stream goes on from it. */
static int stream(int bytes, int k, int *sseed, BIGNUM *ex, int *modul, int *result, int *eseed)
{
    BIGNUM *b[2];
    unsigned char *t = NULL;
    int e = load(b, 2, sseed, modul), bit = 0, j;
    if (!e && (bytes < 0 || k < 1)) e = E_ARG;
    if (!e && BN_is_zero(b[1])) e = E_ZERO;
    if (!e && !(t = calloc(bytes + 1, 1))) e = E_MEM;
    while (!e && bit < bytes * 8) {
        BN_mod_exp(b[0], b[0], ex, b[1], ctx);
        for (j = k - 1; j >= 0 && bit < bytes * 8; j--, bit++)
            if (BN_is_bit_set(b[0], j)) t[bit / 8] |= 0x80 >> bit % 8;
    }
    if (!e) e = put(*result, t, bytes);
    if (!e) e = putnum(*eseed, b[0]);
    drop(b, 2);
    free(t);
    return fail(e);
}
int HI_GENERATEBBSRANDOMBITS(int *Bytes, int *MultipleBits, int *Reg_SSeed, int *Reg_Modul, int *Reg_Result, int *Reg_ESeed)
{
    BIGNUM *two = BN_new();
    int e;
    BN_set_word(two, 2);
    e = stream(*Bytes, *MultipleBits > 1 ? *MultipleBits : 1, Reg_SSeed, two, Reg_Modul, Reg_Result, Reg_ESeed);
    BN_free(two);
    return e;
}
int HI_GENERATERSARANDOMBITS(int *Bytes, int *Reg_SSeed, int *Reg_he, int *Reg_Modul, int *Reg_Result, int *Reg_EndSeed)
{
    BIGNUM *ex = num(*Reg_he);
    int e = ex ? stream(*Bytes, 1, Reg_SSeed, ex, Reg_Modul, Reg_Result, Reg_EndSeed) : fail(E_REG);
    BN_free(ex);
    return e;
}

/* J22 Self-tests on the published vectors (FIPS-197, RFC 1321, FIPS 180, RFC 6229), through the
   code above. kind: 0 to 4 as for digest, 5 AES, 6 ARC4; key, input and output are hex, but for
   a hash's input, which is text. */
static const struct { int kind, discard; const char *key, *in, *out; } vectors[] = {
    { 1, 0, NULL, "abc", "900150983cd24fb0d6963f7d28e17f72" },
    { 1, 0, NULL, "message digest", "f96b697d7cb7938d525a2f31aaf161d0" },
    { 2, 0, NULL, "abc", "a9993e364706816aba3e25717850c26c9cd0d89d" },
    { 2, 0, NULL, "abcdbcdecdefdefgefghfghighijhijkijkljklmklmnlmnomnopnopq", "84983e441c3bd26ebaae4aa1f95129e5e54670f1" },
    { 3, 0, NULL, "abc", "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad" },
    { 3, 0, NULL, "abcdbcdecdefdefgefghfghighijhijkijkljklmklmnlmnomnopnopq", "248d6a61d20638b8e5c026930c3e6039a33ce45964ff2167f6ecedd419db06c1" },
    { 4, 0, NULL, "abc", "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a"
                         "2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f" },
    { 5, 0, "000102030405060708090a0b0c0d0e0f", "00112233445566778899aabbccddeeff", "69c4e0d86a7b0430d8cdb78070b4c55a" },
    { 5, 0, "2b7e151628aed2a6abf7158809cf4f3c", "3243f6a8885a308d313198a2e0370734", "3925841d02dc09fbdc118597196a0b32" },
    { 6, 0, "0102030405", "00000000000000000000000000000000", "b2396305f03dc027ccc3524a0a1118a8" },
    { 6, 16, "0102030405", "00000000000000000000000000000000", "6982944f18fc82d589c403a47a0d0919" },
    { 6, 240, "0102030405", "00000000000000000000000000000000", "28cb1132c96ce286421dcaadb8b69eae" },
};
static int selftest(int kind)
{
    unsigned char *key, *in, *out, t[EVP_MAX_MD_SIZE];
    long kn = 0, n, on;
    int i, len, e = 0;
    for (i = 0; i < (int)(sizeof vectors / sizeof *vectors); i++) {
        if (vectors[i].kind != kind) continue;
        key = vectors[i].key ? OPENSSL_hexstr2buf(vectors[i].key, &kn) : NULL;
        in = key ? OPENSSL_hexstr2buf(vectors[i].in, &n) : (unsigned char *)OPENSSL_strdup(vectors[i].in);
        out = OPENSSL_hexstr2buf(vectors[i].out, &on);
        if (!key) n = strlen(vectors[i].in);
        if (kind == 5) len = aes(1, 0, key, NULL, in, n, t);
        else if (kind == 6) arc4(key, kn, vectors[i].discard, in, n, t), len = n;
        else len = digest(kind, in, n, t);
        if (len != on || memcmp(t, out, on)) e = E_CRYPTO;
        if (kind == 5 && (aes(0, 0, key, NULL, out, on, t) != n || memcmp(t, in, n))) e = E_CRYPTO;
        OPENSSL_free(key), OPENSSL_free(in), OPENSSL_free(out);
    }
    return fail(e);
}
int HI_CHECKTESTVECTORS_MD5(void) { return selftest(1); }
int HI_CHECKTESTVECTORS_SHA_1(void) { return selftest(2); }
int HI_CHECKTESTVECTORS_SHA_256(void) { return selftest(3); }
int HI_CHECKTESTVECTORS_SHA_512(void) { return selftest(4); }
int HI_CHECKTESTVECTORS_AES(void) { return selftest(5); }
int HI_CHECKTESTVECTORS_ARC4(void) { return selftest(6); }

/* J10 Files and clipboard. The text in register h (a file or host name), as a C string to free. */
static char *cstring(int h) { reg_t *r = reg(h); return r ? strndup((char *)r->d, r->n) : NULL; }
int HI_GETREGTOFILE(int *Reg, int *Mode, int *Reg_FileName)
{
    reg_t *r = reg(*Reg);
    char *name = cstring(*Reg_FileName);
    FILE *f = NULL;
    int e = !r || !name ? E_REG : *Mode != 0 && *Mode != 1 ? E_ARG : !(f = fopen(name, *Mode ? "ab" : "wb")) ? E_FILE : 0;
    if (f && ((fwrite(r->d, 1, r->n, f) != (size_t)r->n) | fclose(f))) e = E_FILE;
    free(name);
    return fail(e);
}
int HI_PUTREGFROMFILE(int *Reg_FileName, int *Reg)
{
    char *name = cstring(*Reg_FileName);
    FILE *f = name ? fopen(name, "rb") : NULL;
    unsigned char *t = NULL;
    long n = 0;
    int e = !name ? E_REG : 0;
    if (!e && (!f || fseek(f, 0, SEEK_END) || (n = ftell(f)) < 0 || n > INT_MAX || fseek(f, 0, SEEK_SET)
               || !(t = malloc(n + 1)) || fread(t, 1, n, f) != (size_t)n)) e = E_FILE;
    if (!e) e = put(*Reg, t, n);
    if (f) fclose(f);
    free(t), free(name);
    return fail(e);
}
static reg_t clip;
int HI_GETREGTOCLIPBOARD(int *Reg)
{
    reg_t *r = reg(*Reg);
    unsigned char *d;
    if (!r) return fail(E_REG);
    if (!(d = malloc(r->n + 1))) return fail(E_MEM);
    memcpy(d, r->d, r->n);
    free(clip.d);
    clip.d = d, clip.n = r->n;
    return 0;
}
int HI_PUTREGFROMCLIPBOARD(int *Reg) { return fail(clip.n ? put(*Reg, clip.d, clip.n) : E_EMPTY); }

/* J19 Random bytes from a server: connects over TCP to the host named in Server, sends the
   text in Command and reads Bytes bytes, waiting at most TimeOut ms each time. */
static int ready(int fd, short ev, int ms) { struct pollfd p = { fd, ev, 0 }; return poll(&p, 1, ms) == 1; }
int HI_GETRANDOMBYTESFROMSERVER(int *Server, int *Port, int *Command, int *TimeOut, int *Bytes, int *Reg)
{
    char *host = cstring(*Server), port[16];
    reg_t *c = reg(*Command);
    struct addrinfo hints = { .ai_socktype = SOCK_STREAM }, *ai = NULL;
    unsigned char *t = NULL;
    int fd = -1, n = 0, k = 0, e = !host || !c ? E_REG : *Bytes < 0 || *TimeOut < 0 ? E_ARG : 0;
    socklen_t len = sizeof k;
    snprintf(port, sizeof port, "%d", *Port);
    if (!e && !(t = malloc(*Bytes + 1))) e = E_MEM;
    if (!e && (getaddrinfo(host, port, &hints, &ai) || (fd = socket(ai->ai_family, SOCK_STREAM | SOCK_NONBLOCK, 0)) < 0)) e = E_NET;
    if (!e && connect(fd, ai->ai_addr, ai->ai_addrlen) && (errno != EINPROGRESS || !ready(fd, POLLOUT, *TimeOut)
                                                           || getsockopt(fd, SOL_SOCKET, SO_ERROR, &k, &len) || k)) e = E_NET;
    if (!e && send(fd, c->d, c->n, MSG_NOSIGNAL) != c->n) e = E_NET;
    while (!e && n < *Bytes) e = ready(fd, POLLIN, *TimeOut) && (k = recv(fd, t + n, *Bytes - n, 0)) > 0 ? (n += k, 0) : E_NET;
    if (!e) e = put(*Reg, t, n);
    if (fd >= 0) close(fd);
    if (ai) freeaddrinfo(ai);
    free(t), free(host);
    return fail(e);
}

/* J20 Compression: a header of the algorithm (1 byte) and the original length (4 bytes,
   big-endian), then the bytes, stored (Algo 0) or deflated by zlib (Algo 1). */
int HI_COMPRESS(int *Reg_In, int *Algo, int *Reg_Out)
{
    reg_t *r = reg(*Reg_In);
    uLongf n;
    unsigned char *t;
    int i, e = 0;
    if (!r) return fail(E_REG);
    if (*Algo != 0 && *Algo != 1) return fail(E_ARG);
    n = compressBound(r->n);
    if (!(t = malloc(n + 5))) return fail(E_MEM);
    t[0] = *Algo;
    for (i = 0; i < 4; i++) t[1 + i] = r->n >> (24 - 8 * i);
    if (*Algo) e = compress2(t + 5, &n, r->d, r->n, Z_BEST_COMPRESSION) == Z_OK ? 0 : E_MEM;
    else memcpy(t + 5, r->d, n = r->n);
    if (!e) e = put(*Reg_Out, t, n + 5);
    free(t);
    return fail(e);
}
int HI_DECOMPRESS(int *Reg_In, int *Reg_Out)
{
    reg_t *r = reg(*Reg_In);
    uLongf n, m;
    unsigned char *t;
    int e;
    if (!r) return fail(E_REG);
    if (r->n < 5 || r->d[0] > 1) return fail(E_ARG);
    n = m = (uLong)r->d[1] << 24 | r->d[2] << 16 | r->d[3] << 8 | r->d[4];
    if (n > INT_MAX || !(t = malloc(n + 1))) return fail(E_MEM);
    if (r->d[0]) e = uncompress(t, &m, r->d + 5, r->n - 5) == Z_OK && m == n ? 0 : E_ARG;
    else e = (uLong)r->n - 5 == n ? (memcpy(t, r->d + 5, n), 0) : E_ARG;
    if (!e) e = put(*Reg_Out, t, n);
    free(t);
    return fail(e);
}

/* J21 Wiping: mode 0 writes the byte, 1 random bytes. */
static int overwrite(unsigned char *d, long n, int mode, int byte)
{
    if (mode == 0) memset(d, byte, n);
    return mode == 0 ? 0 : mode != 1 ? E_ARG : RAND_bytes(d, n) == 1 ? 0 : E_CRYPTO;
}
int HI_REGWIPE(int *Reg, int *Mode, int *Clr)
{
    reg_t *r = reg(*Reg);
    return fail(r ? overwrite(r->d, r->n, *Mode, *Clr) : E_REG);
}
/* Overwrites the whole file Passes times, then deletes it when Filemode is 1. */
int HI_SHREDFILE(int *Reg_FileName, int *Filemode, int *Passes, int *Algo, int *Parameter)
{
    char *name = cstring(*Reg_FileName);
    unsigned char t[65536];
    FILE *f = NULL;
    long n = 0, i, k;
    int e = !name ? E_REG : (*Algo != 0 && *Algo != 1) || *Passes < 0 ? E_ARG : 0, p;
    if (!e && (!(f = fopen(name, "r+b")) || fseek(f, 0, SEEK_END) || (n = ftell(f)) < 0)) e = E_FILE;
    for (p = 0; !e && p < *Passes; p++) {
        rewind(f);
        for (i = 0; !e && i < n; i += k) {
            k = n - i < (long)sizeof t ? n - i : (long)sizeof t;
            if (!(e = overwrite(t, k, *Algo, *Parameter)) && fwrite(t, 1, k, f) != (size_t)k) e = E_FILE;
        }
        if (!e && (fflush(f) || fsync(fileno(f)))) e = E_FILE;
    }
    if (f && fclose(f)) e = E_FILE;
    if (!e && *Filemode == 1 && remove(name)) e = E_FILE;
    free(name);
    return fail(e);
}
int HI_STACKWIPE(int *StackSize, int *Clearance)
{
    if (*StackSize < 0) return fail(E_ARG);
    {
        unsigned char t[*StackSize + 1];
        memset(t, *Clearance, *StackSize);
        __asm__ __volatile__("" : : "r"(t) : "memory");
    }
    return 0;
}
