// Stand-in for GoKit's Go, part of a plain stand-in for the GoKit tweening library: the running
// tweens, moved on by the engine loop each frame.
using System.Collections.Generic;

public static class Go
{
    private static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    public static void addTween(AbstractGoTween tween)
    {
        if (!tweens.Contains(tween))
        {
            tweens.Add(tween);
        }
    }

    internal static void removeTween(AbstractGoTween tween)
    {
        tweens.Remove(tween);
    }

    internal static void update(float deltaTime)
    {
        foreach (AbstractGoTween tween in tweens.ToArray())
        {
            if (tween.finished || 0 <= tween.advance(deltaTime))
            {
                tweens.Remove(tween);
            }
        }
    }
}
