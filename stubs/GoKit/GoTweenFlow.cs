// Stand-in for GoKit's GoTweenFlow, part of a plain stand-in for the GoKit tweening library: tweens
// that run side by side, each from its own start time.
using System;
using System.Collections.Generic;

public class GoTweenFlow : AbstractGoTween
{
    private readonly List<KeyValuePair<float, AbstractGoTween>> items = new List<KeyValuePair<float, AbstractGoTween>>();
    private float elapsed;

    public GoTweenFlow insert(float startTime, AbstractGoTween tween)
    {
        items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, tween));
        return this;
    }

    protected override void start()
    {
    }

    protected override float step(float deltaTime)
    {
        float before = elapsed;
        elapsed += deltaTime;
        float left = deltaTime;
        bool running = false;
        foreach (KeyValuePair<float, AbstractGoTween> item in items)
        {
            if (item.Value.finished)
            {
                continue;
            }
            float itemLeft = elapsed < item.Key ? -1 : item.Value.advance(elapsed - Math.Max(before, item.Key));
            running |= itemLeft < 0;
            left = Math.Min(left, Math.Max(itemLeft, 0));
        }
        return running ? -1 : left;
    }

    protected override void jumpToEnd()
    {
        foreach (KeyValuePair<float, AbstractGoTween> item in items)
        {
            item.Value.complete();
        }
    }
}
