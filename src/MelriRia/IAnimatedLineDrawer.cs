using System;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Draws a win line by moving an effect along its points.
    /// </summary>
    public interface IAnimatedLineDrawer
    {
        void SetMovementPoints(Vector3[] points);
        void SetMovementSpeedPerSegment(float durationPerSegment);
        void SetColor(Color color);
        void startMoving();
        void Destroy();
        void FinishMovementNow();
        Action onAnimationComplete { get; set; }
    }
}
