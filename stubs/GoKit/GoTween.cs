// Stand-in for GoKit's GoTween, part of a plain stand-in for the GoKit tweening library: one value
// moved over a duration, or a plain delay.
using System;

public class GoTween : AbstractGoTween
{
    private readonly float duration;
    private readonly Func<Action<float>> takeStartValue;
    private Action<float> apply;
    private float elapsed;

    /// <summary>
    /// takeStartValue runs when the tween begins and returns what sets the value at a fraction of
    /// the way; null makes a delay.
    /// </summary>
    public GoTween(float duration, Func<Action<float>> takeStartValue)
    {
        this.duration = duration;
        this.takeStartValue = takeStartValue;
    }

    protected override void start()
    {
        if (takeStartValue != null)
        {
            apply = takeStartValue();
        }
    }

    protected override float step(float deltaTime)
    {
        elapsed += deltaTime;
        if (apply != null)
        {
            apply(elapsed >= duration ? 1 : elapsed / duration);
        }
        return elapsed >= duration ? elapsed - duration : -1;
    }

    protected override void jumpToEnd()
    {
        if (apply != null)
        {
            apply(1);
        }
    }
}
