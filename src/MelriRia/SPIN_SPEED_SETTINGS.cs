namespace MelriRia
{
    public enum SPIN_SPEED_SETTINGS
    {
        NORMAL,
        /// <summary>
        /// QUICK plays the same spin in less engine time than NORMAL.
        /// </summary>
        QUICK
    }
}
