/*
 * Moves a transform along a spline through a set of points while a particle system plays, then
 * removes itself. The points and the per-segment duration are set first. startMoving builds the
 * spline and runs a follow-path tween whose total duration is the per-segment duration times the
 * point count. When the tween completes, it raises onAnimationComplete, stops the particles and
 * destroys its GameObject one second later.
 */
using UnityEngine;
using System;

namespace MelriRia
{
    public class AnimatedLineDrawer : MonoBehaviour, IAnimatedLineDrawer
    {
        
        public Transform movingObject;
        Vector3[] wayPoints;
        float speedDurationPerSegment;

        GoTween movementTween;



        public new SeventyOneSquared.PDUnity particleSystem;

        private Action _onAnimationComplete;


        public void SetMovementPoints(Vector3[] points)
        {
            wayPoints = points;
        }

        public void SetMovementSpeedPerSegment(float durationPerSegment)
        {
            speedDurationPerSegment = durationPerSegment;
        }

        public void SetColor(Color color)
        {
        }

        public void startMoving()
        {
            GoSpline wayPointSpline = new GoSpline(wayPoints, true);
            // For example, 5 points at 0.2 seconds each give a 1-second tween.
            movementTween = GoKitExtensions.FollowPath(movingObject, speedDurationPerSegment * wayPoints.Length, wayPointSpline); 
            movementTween.setOnCompleteHandler((absTween) => 
                                                   {   
                                                        onAnimationComplete();
                                                        particleSystem.Stop();
                                                        Destroy(this.gameObject, 1f);                             
                                                   });  
            Go.addTween(movementTween);
        }

        /// <summary>
        /// Destroys the GameObject at once, unlike the one-second delay used after the tween
        /// completes.
        /// </summary>
        public void Destroy()
        {
            Destroy(this.gameObject);
        }

        public void FinishMovementNow()
        {
            // movementTween exists only after startMoving has been called.
            movementTween.complete();
        }

        public Action onAnimationComplete
        {
            get
            {
                return _onAnimationComplete;
            }
            set
            {
                _onAnimationComplete = value;
            }
        }
        
    }
}
