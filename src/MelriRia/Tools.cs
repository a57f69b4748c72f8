using System.Globalization;

namespace MelriRia
{
    public static class Tools
    {
        /// <summary>
        /// Thousands separated, e.g. 1250 gives "1,250".
        /// </summary>
        public static string getNumericFormatString(long value)
        {
            // Invariant culture keeps the comma separator whatever the device locale.
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
