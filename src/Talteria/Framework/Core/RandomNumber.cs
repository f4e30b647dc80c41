namespace Talteria.Framework.Core {
    #region Using directives.

    using System;
    using System.Security.Cryptography;
    #endregion

    /// <summary>
    ///     A class to handle cryptographically strong random number generation.
    /// </summary>
    public class RandomNumber {
        #region Private fields.

        /// <summary>
        /// The shared instance serves NewInt.
        /// </summary>
        private static RandomNumber rnd = new RandomNumber();
        private RandomNumberGenerator rng = RandomNumberGenerator.Create();

        #endregion
        #region Public methods.

        /// <summary>
        ///     Gets a random unsigned number of 8 bits.
        /// </summary>
        public ulong GetNumber() { return GetNumber(8); }

        /// <summary>
        ///     Gets a random unsigned number of the given number of bits.
        /// </summary>
        public ulong GetNumber(byte bits) {
            // The sum starts at 0, so 8 bits yield 0 to 255.
            var number = (ulong) 0;
            // Whole bytes are read, rounding up: 12 bits read two bytes, and the result is then
            // masked to the requested number of bits.
            var num_byte = Convert.ToByte((bits + 7)/8);
            var randomNumberBuffer = new byte[num_byte];
            rng.GetBytes(randomNumberBuffer);
            for (byte i = 0; i < num_byte; i++) {
                var byteValue = (uint) (randomNumberBuffer[i]);
                // Byte i carries weight 256^i, with the first buffer byte least significant.
                number += byteValue*Convert.ToUInt64(Math.Pow(2, (i*8)));
            }
            return bits < 64 ? number & ((1UL << bits) - 1) : number;
        }

        /// <summary>
        ///     Gets a random number within the range specified by the min and max parameters.
        /// </summary>
        /// <param name="min">
        ///     The minimum value that the random number can be. The range is inclusive.
        /// </param>
        /// <param name="max">
        ///     The maximum value that the random number can be. The range is inclusive.
        /// </param>
        public int GetNumberInRange(int min, int max) {
            // Convert.ToUInt64 throws OverflowException when min or max is negative.
            return Convert.ToInt32(GetNumberInRange(Convert.ToUInt64(min), Convert.ToUInt64(max)));
        }

        /// <summary>
        ///     Gets a random number within the range specified by the min and max parameters.
        /// </summary>
        /// <param name="min">
        ///     The minimum value that the random number can be. The range is inclusive.
        /// </param>
        /// <param name="max">
        ///     The maximum value that the random number can be. The range is inclusive.
        /// </param>
        public ulong GetNumberInRange(ulong min, ulong max) {
            byte bits = 32;
            var r = GetNumber(bits);
            // With 32 bits, n is 4294967296.
            var n = Convert.ToUInt64(Math.Pow(2, bits));
            // r/n is scaled onto max - min + 1, shifted by min, then floored. For example, with min 1
            // and max 10, r = 2^31 gives 0.5*10 + 1 = 6, which floors to 6.
            ulong result = Convert.ToUInt64(Math.Floor((Convert.ToDouble(r)/Convert.ToDouble(n)
                                                        *(Convert.ToDouble(max - min) + 1) + Convert.ToDouble(min))));
            return result;
        }

        #endregion
        #region Static properties.

        /// <summary>
        ///     Gets a new random number.
        /// </summary>
        public static int NewInt { get { return rnd.GetNumberInRange(1, int.MaxValue); } }

        #endregion
    }
}
