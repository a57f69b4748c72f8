namespace MelriRia
{
    /// <summary>
    /// A text shown on an object, whatever component draws it.
    /// </summary>
    public interface ITextComponent
    {
        string text { get; set; }
    }
}
