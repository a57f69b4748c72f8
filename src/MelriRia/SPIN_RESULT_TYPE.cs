namespace MelriRia
{
    public enum SPIN_RESULT_TYPE
    {
        NORMAL,
        /// <summary>
        /// The cascading animator refuses results that are not CASCADE.
        /// </summary>
        CASCADE
    }
}
