namespace MelriRia
{
    /// <summary>
    /// Drops the symbols of all reels together.
    /// </summary>
    public class CascadingMatchAnyAnimatorComponent : CascadingAnimatorComponent
    {
        protected override float reelDelay
        {
            get { return 0f; }
        }
    }
}
