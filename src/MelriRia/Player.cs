namespace MelriRia
{
    /// <summary>
    /// The player signed in to the game.
    /// </summary>
    public class Player : IPlayer
    {
        public string playerId { get; set; }
    }
}
