/*
 * Shows each positive line win as a floating amount: a prefab copy fades and grows in, holds, then
 * flies to a fixed position while shrinking, is destroyed, and the amount is passed to a callback.
 * The constructor reads the pre-display delay from the prefab once. ShowLineWinGain queues each
 * amount in winsToShow, and the completion handler dequeues from the front. Reset zeroes queued
 * amounts without dequeuing them. Zero or negative wins skip the animation and report 0 at once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MelriRia
{
    public class LineWinGainAnimator : ILineWinGainAnimation
    {
        private Vector3 winTextPosition;
        /// <summary>
        /// Pending amounts in start order; each finished chain removes index 0, and every chain in
        /// this instance has the same total length, so chains finish in the order they started.
        /// </summary>
        private List<long> winsToShow = new List<long>();

        /// <summary>
        /// задержка перед показом выигрыша по линии
        /// </summary>
        private float winTextAnimationTime = 0;

        private GameObject lineWinAmountPrefab;

        private string resourcesTag = string.Empty;
        /// <summary>
        /// Loads the prefab only to read its delay setting; if the prefab lacks
        /// LineWinGainAnimationData the delay stays 0.
        /// </summary>
        public LineWinGainAnimator(Vector3 winTextPosition, string resourceRequestTag)
        {
            resourcesTag = resourceRequestTag;
            this.winTextPosition = winTextPosition;
            lineWinAmountPrefab = ResourceManager.sharedManager.LoadPrefab("LineWinWithAmount", resourceRequestTag);
            LineWinGainAnimationData lineWinDisplayData = lineWinAmountPrefab.GetComponent<LineWinGainAnimationData>();
            if (lineWinDisplayData != null)
            {
                winTextAnimationTime = lineWinDisplayData.DelayBeforeDisplayingLineWin;
            }
        }
        /// <summary>
        /// Count is kept, so each running chain still dequeues one entry but hands 0 to its
        /// callback.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < winsToShow.Count; i++)
            {
                winsToShow[i] = 0;
            }
        }
        private Action onPlayLineWinSound;
        public Action OnPlayLineWinSound {
            set
            {
                onPlayLineWinSound = value;
            }
            get
            {
                return onPlayLineWinSound;
            }
        }

        /// <summary>
        /// Timeline: delay, then a 0.3 s fade and shrink from scale 4 to 1 together, a 0.2 s hold,
        /// then a 0.4 s move alongside a 0.5 s shrink to 0.3; with a delay of 0.5 the callback
        /// fires about 1.5 s after the call.
        /// </summary>
        public void ShowLineWinGain(long win, Action<long> onWinGainEnd)
        {
            if (win > 0)
            {
                winsToShow.Add(win);
                GameObject prefab = ResourceManager.sharedManager.LoadPrefab("LineWinWithAmount", resourcesTag);
                GameObject lineWinAmountObject = GameObject.Instantiate(prefab) as GameObject;
                #region типо библиотеки очень быстро двигающую и матирующую текст
                ITextComponent lineWinAmountText = (ITextComponent)lineWinAmountObject.GetComponent(typeof(ITextComponent));
                TMPro.TextMeshPro lineWinTextMesh = lineWinAmountObject.GetComponent<TMPro.TextMeshPro>();
                // Starts fully transparent at four times size so the first flow can fade it in
                // while shrinking it to normal size.
                lineWinTextMesh.color = new UnityEngine.Color(1, 1, 1, 0);
                lineWinAmountObject.transform.localScale = Vector3.one * 4;

                lineWinAmountText.text = Tools.getNumericFormatString(win);
                GoTweenChain _goTriggerTweens = new GoTweenChain();
                _goTriggerTweens
                    .appendDelay(winTextAnimationTime);
                GoTweenFlow goTweenToShowTransparentFirst = new GoTweenFlow();

                GoTween goTweenAlphaToShow = lineWinTextMesh.Fade(0.3f, 1);
                GoTween goTweenScaleToShow = lineWinAmountObject.transform.scaleTo(0.3f, Vector3.one);
                // The sound field is read when the flow begins, after the delay, so a handler
                // assigned after this call still plays.
                goTweenToShowTransparentFirst.setOnBeginHandler((tween) => {
                    if (onPlayLineWinSound != null)
                    {
                        onPlayLineWinSound();
                    }
                });

                goTweenToShowTransparentFirst.insert(0, goTweenAlphaToShow);
                goTweenToShowTransparentFirst.insert(0, goTweenScaleToShow);
                
                GoTween goTweenMoveToBalance = lineWinAmountObject.transform.positionTo(0.4f, winTextPosition + new Vector3(0,0,-1));

                GoTween goTweenFont = lineWinAmountObject.transform.scaleTo(0.5f, Vector3.one * 0.3f);

                GoTweenFlow goTweenMoveAndShrink = new GoTweenFlow();
                goTweenMoveAndShrink.insert(0, goTweenMoveToBalance);
                goTweenMoveAndShrink.insert(0, goTweenFont);

                _goTriggerTweens
                    .append(goTweenToShowTransparentFirst)
                    .appendDelay(0.2f) // время видного текста
                    .append(goTweenMoveAndShrink);

                _goTriggerTweens
                    .setOnCompleteHandler((tween) =>
                        {
                            // Takes the oldest queued amount rather than the win captured by this
                            // call.
                            long win1 = winsToShow[0];
                            winsToShow.RemoveAt(0);
                            
                            GameObject.Destroy(lineWinAmountObject);
                            onWinGainEnd(win1);
                        });

                _goTriggerTweens.play();

                #endregion
            }
            else 
            {
                onWinGainEnd(0);
            }
        }
    }
}
