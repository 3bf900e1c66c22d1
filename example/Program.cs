using System;

namespace HIMEdemo
{
    /* Reads two decimal numbers from the command line and prints their sum, product, quotient and
       remainder, going PutReg, Dec2Huge, the call, Huge2Dec, GetReg. */
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: example NUMBER1 NUMBER2");
                return 2;
            }
            int a = HIME.hi_RegAllocate(), b = HIME.hi_RegAllocate(), r = HIME.hi_RegAllocate(), m = HIME.hi_RegAllocate();
            int error = Read(args[0], a);
            if (error == 0) error = Read(args[1], b);
            if (error == 0) error = Show("sum", HIME.hi_Add(a, b, r), r);
            if (error == 0) error = Show("product", HIME.hi_Mul(a, b, r), r);
            if (error == 0) error = Show("quotient", HIME.hi_Div(a, b, r, m), r);
            if (error == 0) error = Show("remainder", 0, m);
            if (error != 0) Console.WriteLine("error: " + error);
            HIME.hi_RegUnallocateRange(a, m);
            return error == 0 ? 0 : 1;
        }

        /* Puts decimal text into a register as a huge number. */
        private static int Read(string text, int reg)
        {
            int error = HIME.hi_PutReg(text, reg);
            return error != 0 ? error : HIME.hi_Dec2Huge(reg, reg);
        }

        /* Prints the number in reg as decimal text, unless the call before failed. */
        private static int Show(string name, int error, int reg)
        {
            if (error == 0) error = HIME.hi_Huge2Dec(reg, reg);
            if (error == 0) Console.WriteLine(name + ": " + HIME.hi_GetReg(reg));
            return error;
        }
    }
}
