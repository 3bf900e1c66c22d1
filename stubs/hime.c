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
