namespace MelriRia
{
    /// <summary>
    /// Settings of one slot machine.
    /// </summary>
    public class MachineSettings
    {
        public string MACHINE_TAG = string.Empty;
        public CascadeType CASCADE_TYPE;
        public HeightConfiguration HEIGHT_CONFIGURATION = new HeightConfiguration();
        /// <summary>
        /// Most scatters, and as many bonuses and jackpots, that one board may show.
        /// </summary>
        public int QUANTITY_OF_SPECIAL_SYMBOLS;
        public bool LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL;
    }
}
