// Stand-in for the seeded random data library Microsoft.Test.MaDLybZ (not served by any registry):
// a seed is a reproducible random sequence, restarted exactly by Reset.
using System;

namespace Microsoft.Test.MaDLybZ
{
    /// <summary>A reproducible random sequence started from an integer value.</summary>
    public class Seed
    {
        private static readonly Seed globalSeed = new Seed(Environment.TickCount);
        private readonly object sync = new object();
        private Random random;

        /// <summary>Starts the sequence that every seed of this value gives.</summary>
        public Seed(int value)
        {
            Reset(value);
        }

        /// <summary>Gets the process-wide seed, started from the clock.</summary>
        public static Seed GlobalSeed
        {
            get { return globalSeed; }
        }

        /// <summary>Gets the value the sequence was started or last reset with.</summary>
        public int Value { get; private set; }

        /// <summary>Draws a new seed from <see cref="GlobalSeed"/>.</summary>
        public static Seed NextSeed()
        {
            return GlobalSeed.Spawn();
        }

        /// <summary>Draws the next non-negative value.</summary>
        public int Next()
        {
            lock (sync)
            {
                return random.Next();
            }
        }

        /// <summary>Draws a value from <paramref name="min"/> to <paramref name="max"/>, both included.</summary>
        public int Next(int min, int max)
        {
            if (max < min)
            {
                throw new ArgumentOutOfRangeException("max");
            }

            lock (sync)
            {
                return (int)(min + (long)(random.NextDouble() * ((long)max - min + 1)));
            }
        }

        /// <summary>Restarts the sequence that <c>new Seed(value)</c> gives.</summary>
        public void Reset(int value)
        {
            lock (sync)
            {
                Value = value;
                random = new Random(value);
            }
        }

        /// <summary>Draws a new seed from this one.</summary>
        public Seed Spawn()
        {
            return new Seed(Next());
        }
    }
}
