// Stand-in for GoKit's GoTweenChain, part of a plain stand-in for the GoKit tweening library: tweens
// and delays run one after another.
using System.Collections.Generic;

public class GoTweenChain : AbstractGoTween
{
    private readonly List<AbstractGoTween> items = new List<AbstractGoTween>();
    private int current;

    public GoTweenChain append(AbstractGoTween tween)
    {
        items.Add(tween);
        return this;
    }

    public GoTweenChain appendDelay(float seconds)
    {
        return append(new GoTween(seconds, null));
    }

    protected override void start()
    {
    }

    protected override float step(float deltaTime)
    {
        for (; current < items.Count; current++)
        {
            deltaTime = items[current].advance(deltaTime);
            if (deltaTime < 0)
            {
                return -1;
            }
        }
        return deltaTime;
    }

    protected override void jumpToEnd()
    {
        for (; current < items.Count; current++)
        {
            items[current].complete();
        }
    }
}
