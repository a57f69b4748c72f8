namespace MelriRia
{
    /// <summary>
    /// The outcome of one spin.
    /// </summary>
    public interface ISpinResult
    {
        SPIN_RESULT_TYPE spinResultType { get; }
        ResultSet resultSet { get; }
    }
}
