namespace MelriRia
{
    /// <summary>
    /// How a cascade machine clears and refills its symbols.
    /// </summary>
    public enum CascadeType
    {
        NORMAL,
        BURSTING,
        MATCH_ANY
    }
}
