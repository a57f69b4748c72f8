// Stand-in for GoKit's tween extensions, part of a plain stand-in for the GoKit tweening library.
// Each makes a tween that runs once played or put into a chain or flow.
using TMPro;
using UnityEngine;

public static class GoKitExtensions
{
    public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue)
    {
        return new GoTween(duration, () =>
        {
            Vector3 startValue = self.localScale;
            return t => self.localScale = Vector3.Lerp(startValue, endValue, t);
        });
    }

    public static GoTween positionTo(this Transform self, float duration, Vector3 endValue)
    {
        return new GoTween(duration, () =>
        {
            Vector3 startValue = self.position;
            return t => self.position = Vector3.Lerp(startValue, endValue, t);
        });
    }

    public static GoTween Fade(this TextMeshPro self, float duration, float alpha)
    {
        return new GoTween(duration, () =>
        {
            float startAlpha = self.color.a;
            return t => self.color = new Color(self.color.r, self.color.g, self.color.b, startAlpha + (alpha - startAlpha) * t);
        });
    }

    public static GoTween FollowPath(this Transform self, float duration, GoSpline path)
    {
        return new GoTween(duration, () => t => self.position = path.getPointOnPath(t));
    }
}
