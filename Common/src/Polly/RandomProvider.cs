/*
 * Gives each thread its own System.Random through ThreadLocal, created on that thread's first
 * GetThreadRandom call, so no instance is shared across threads. Each instance is seeded from four
 * cryptographic random bytes, not the clock, so threads started together get different sequences.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Common.src.Polly
{
    public static class RandomProvider
    {
        private static ThreadLocal<Random> RandomWrapper = new ThreadLocal<Random>(() =>
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                // The four bytes can form any int, negative included, and Random accepts that as a
                // seed.
                int seed = BitConverter.ToInt32(bytes, 0);
                return new Random(seed);
            }
        });

        public static Random GetThreadRandom()
        {
            return RandomWrapper.Value;
        }
    }
}
