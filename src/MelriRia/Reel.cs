using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// One reel: a Symbol for each visible row, top row first.
    /// </summary>
    public class Reel
    {
        public List<Symbol> symbolList = new List<Symbol>();
    }
}
