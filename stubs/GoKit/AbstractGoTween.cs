// Stand-in for GoKit's AbstractGoTween, part of a plain stand-in for the GoKit tweening library:
// a tween takes its start values when it begins, and the engine loop drives it through Go.
using System;

public abstract class AbstractGoTween
{
    private Action<AbstractGoTween> onBegin;
    private Action<AbstractGoTween> onComplete;
    private bool begun;
    internal bool finished;

    public AbstractGoTween setOnBeginHandler(Action<AbstractGoTween> onBegin)
    {
        this.onBegin = onBegin;
        return this;
    }

    public AbstractGoTween setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public void play()
    {
        Go.addTween(this);
    }

    /// <summary>
    /// Ends the tween at once at its end values and runs its completion.
    /// </summary>
    public void complete()
    {
        if (!finished)
        {
            begin();
            end();
            Go.removeTween(this);
        }
    }

    /// <summary>
    /// Moves the tween on by that much time; returns the time left over once it has ended, else -1.
    /// </summary>
    internal float advance(float deltaTime)
    {
        begin();
        float left = step(deltaTime);
        if (0 <= left)
        {
            end();
        }
        return left;
    }

    protected abstract void start();

    protected abstract float step(float deltaTime);

    protected abstract void jumpToEnd();

    private void begin()
    {
        if (!begun)
        {
            begun = true;
            if (onBegin != null)
            {
                onBegin(this);
            }
            start();
        }
    }

    private void end()
    {
        jumpToEnd();
        finished = true;
        if (onComplete != null)
        {
            onComplete(this);
        }
    }
}
