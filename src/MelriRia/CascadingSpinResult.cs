namespace MelriRia
{
    /// <summary>
    /// One step of a cascade spin; hasCascade tells that another step follows this one.
    /// </summary>
    public class CascadingSpinResult : ISpinResult
    {
        public bool hasCascade;

        public SPIN_RESULT_TYPE spinResultType
        {
            get { return SPIN_RESULT_TYPE.CASCADE; }
        }

        public ResultSet resultSet { get; set; }
    }
}
