/*
 * Holds the program's fixed strings in one byte array and serves each through a named getter. The
 * static constructor transforms every byte in place once, before any getter runs. Each getter then
 * decodes its own slice as UTF-8 on first use and caches the result in cachedStrings at a fixed
 * slot.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace App.Strings
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        internal static byte[] encodedBytes={155,241,231,156,237,195,225,204,204,202,198,196,213,211,242,192,200,200,209,214,208,251,239,213,211,193,192,253,223,213,198,212,248,242,216,251,225,255,233,255,246,234,229,242,199,247,237,214,206,218,202,205,193,202,204,217,211,199,213,206,197,210,198,195,163,168,173,186,186,160,188,178,183,179,164,160,178,162,187,182,191,169,174,176,189,186,175,169,179,161,164,174,162,190,185,176,152,152,156,134,158,144,152,132,143,134,146,146,147,148,148,128,148,159,135,140,142,155,157,137,151,128,130,148,133,130,153,144,117,126,120,109,111,123,105,126,119,115,100,96,114,98,112,108,119,126,106,109,87,82,85,83,85,96,85,67,64,94,87,80};
        /// <summary>
        /// There is one slot per getter, indexes 0 to 13. A null slot means the string has not been
        /// decoded yet.
        /// </summary>
        internal static string[] cachedStrings=new string[14];

        static StringTable()
        {
            for (var index = 0; index < encodedBytes.Length; index++)
            {
                // Each byte is XORed with its position and 170. XOR is its own inverse, so running
                // the pass twice would restore the stored bytes; the static constructor runs it
                // exactly once.
                encodedBytes[index] = (byte)(encodedBytes[index] ^ index ^ 170);
            }
        }

        private static string GetString(int index, int offset, int length)
        {
            // offset and length count bytes, not characters.
            string result = Encoding.UTF8.GetString(encodedBytes, offset, length);
            // Caching takes no lock, so concurrent first calls may each decode the slot; they
            // write equal strings and the last write stays.
            cachedStrings[index] = result;
            return result; 
        }

        /// <summary>
        /// The slices are contiguous: each offset is the previous offset plus its length, for
        /// example slot 1 starting at 6 after slot 0's 6 bytes. They run up to 147 plus 13, which
        /// is 160, the array's full length.
        /// </summary>
        public static string GetServiceTypeName() => cachedStrings[0] ?? GetString(0, 0, 6);
        public static string GetManifestTypeKey() => cachedStrings[1] ?? GetString(1, 6, 15);
        public static string GetManifestTypeValue() => cachedStrings[2] ?? GetString(2, 21, 6);
        public static string GetManifestPropertiesKey() => cachedStrings[3] ?? GetString(3, 27, 17);
        public static string GetManifestExportsKey() => cachedStrings[4] ?? GetString(4, 44, 3);
        public static string GetStartRepeatingNotification() => cachedStrings[5] ?? GetString(5, 47, 20);
        public static string GetStopRepeatingNotification() => cachedStrings[6] ?? GetString(6, 67, 19);
        public static string GetStartNotification() => cachedStrings[7] ?? GetString(7, 86, 11);
        public static string GetStopNotification() => cachedStrings[8] ?? GetString(8, 97, 10);
        public static string GetSuspendNotification() => cachedStrings[9] ?? GetString(9, 107, 15);
        public static string GetResumeNotification() => cachedStrings[10] ?? GetString(10, 122, 14);
        public static string GetRepeatingElapsedNotification() => cachedStrings[11] ?? GetString(11, 136, 6);
        public static string GetElapsedNotification() => cachedStrings[12] ?? GetString(12, 142, 5);
        public static string GetServiceName() => cachedStrings[13] ?? GetString(13, 147, 13);
    }
}
