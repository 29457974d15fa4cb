/*
 * Static helpers that seed native srand, from a value or the current time, and draw native random
 * numbers.
 */
namespace melravo.Numbers
{
    public class CRAND
    {
        private CRAND()
        {
        }

        public static unsafe int Time()
        {
            // Casting truncates the 64-bit time to its low 32 bits.
            int re = (int)Module1.GetTime64(null);
            return re;
        }

        public static void Seed(uint nSeed)
        {
            Module1.srand(nSeed);
        }

        public static unsafe void Seed()
        {
            Module1.srand((uint)Module1.GetTime64(null));
        }

        public static int Rand(int Min, int Max)
        {
            // The span is Max - Min + 1; for Rand(1, 6) a raw value of 20 gives 20 % 6 + 1 = 3.
            int re = Module1.NextRandom() % (Max - Min + 1) + Min;
            return re;
        }

        public static int Rand()
        {
            int re = Module1.NextRandom();
            return re;
        }

        public static int Max
        {
            get
            {
                int l = 32767;
                return l;
            }
        }
    }
}
