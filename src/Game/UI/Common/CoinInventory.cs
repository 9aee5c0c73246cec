/*
 * Coin counter widget that slides in, counts up or down, and slides out along the y range in
 * ySpan. The public methods choose a State value, and Update advances that state each frame. The
 * SIMPLE states run a single phase and stop, while SEQUENCE_IN chains into counting and then
 * sliding out. coins holds the number currently shown, previousCoins the number the count starts
 * from, and Progress holds the stored total they are compared against. Every start call restarts
 * all three timers, so a new call cuts off whatever animation is running.
 */
using System;
using Lanravex.Data.Core;
using Lanravex.Data.Curves;
using Lanravex.Extensions;
using Lanravex.Items;
using Lanravex.Timers;
using Game.Audio;
using Game.Persistence;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Common
{
    public class CoinInventory : MonoBehaviour
    {
        public Progress progress;
        public GameFx fx;
        public Text amountText;
        public ProgressCurve inCurve;
        public ProgressCurve countCurve;
        public ProgressCurve outCurve;
        public Span ySpan;
        
        private RectTransform rectTransform;
        private StatePositions inPositions;
        private StatePositions outPositions;
        private ProgressTimer inTimer;
        private ProgressTimer countTimer;
        private ProgressTimer outTimer;
        /// <summary>
        /// The coin total the widget has caught up with; it changes only when an animation is
        /// started.
        /// </summary>
        private int coins;
        private int previousCoins;
        private State state;

        private void Awake()
        {
            // Reads the stored total once, so the widget starts out without animating.
            coins = progress.GetCoins();
            amountText.text = coins.ToString();
            rectTransform = GetComponent<RectTransform>();
            inTimer = inCurve.CreateTimer();
            outTimer = outCurve.CreateTimer();
            countTimer = countCurve.CreateTimer();
            state = State.INACTIVE;
        }

        public void StartAnimatingIn()
        {
            amountText.text = coins.ToString();
            // The current anchored position is taken as the shown position, so this must be called
            // while the widget sits where it should end up. The slide then starts from the same x
            // at ySpan.from.
            inPositions = new StatePositions(
                rectTransform.anchoredPosition.WithY(ySpan.from),
                rectTransform.anchoredPosition
            );
            RestartTimers();
            state = State.SIMPLE_IN;
        }

        public void StartAnimatingOut()
        {
            amountText.text = coins.ToString();
            // Slides from the current position to the same x at ySpan.to.
            outPositions = new StatePositions(
                rectTransform.anchoredPosition,
                rectTransform.anchoredPosition.WithY(ySpan.to)
            );
            RestartTimers();
            state = State.SIMPLE_OUT;
        }

        public void CountIfCoinsChanged()
        {
            int storedCoins = progress.GetCoins();
            if (storedCoins != coins)
            {
                // Snaps to ySpan.from and counts in place without sliding.
                rectTransform.anchoredPosition = rectTransform.anchoredPosition.WithY(ySpan.from);
                // The old total is shown first, so the count starts from it rather than jumping
                // straight to the new value.
                amountText.text = coins.ToString();
                previousCoins = coins;
                coins = storedCoins;
                // The increase sound plays only for gains; a drop counts down silently.
                if (coins > previousCoins)
                {
                    fx.Play(fx.coinIncrease);
                }
                RestartTimers();
                state = State.SIMPLE_COUNT;
            }
        }

        public void AnimateIfCoinsChanged()
        {
            int storedCoins = progress.GetCoins();
            // Nothing happens when the stored total matches, so repeated calls start no animation.
            if (storedCoins != coins)
            {
                inPositions = new StatePositions(
                    rectTransform.anchoredPosition.WithY(ySpan.from),
                    rectTransform.anchoredPosition
                );
                // The out step starts at the current position, where the in step ends.
                outPositions = new StatePositions(
                    rectTransform.anchoredPosition.WithY(ySpan.to),
                    rectTransform.anchoredPosition
                );
                amountText.text = coins.ToString();
                previousCoins = coins;
                coins = storedCoins;
                RestartTimers();
                state = State.SEQUENCE_IN;
            }
        }

        void Update()
        {
            if (state == State.SIMPLE_IN)
            {
                if (DoAnimateIn())
                {
                    state = State.INACTIVE;
                }
            }
            else if (state == State.SIMPLE_COUNT)
            {
                if (DoAnimateCount())
                {
                    state = State.INACTIVE;
                }
            }
            else if (state == State.SIMPLE_OUT)
            {
                if (DoAnimateOut())
                {
                    state = State.INACTIVE;
                }
            }
            else if (state == State.SEQUENCE_IN)
            {
                if (DoAnimateIn())
                {
                    // In the sequence, the sound waits until the slide-in ends and the count
                    // begins.
                    if (coins > previousCoins)
                    {
                        fx.Play(fx.coinIncrease);
                    }
                    state = State.SEQUENCE_COUNT;
                }
            } 
            else if (state == State.SEQUENCE_COUNT)
            {
                if (DoAnimateCount())
                {
                    state = State.SEQUENCE_OUT;
                }
            }
            else if (state == State.SEQUENCE_OUT)
            {
                if (DoAnimateOut())
                {
                    state = State.INACTIVE;
                }
            }
        }

        private bool DoAnimateIn()
        {
            inTimer.Update(Time.deltaTime);
            // LerpUnclamped lets a curve whose progress leaves the 0 to 1 range overshoot the end
            // positions.
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(inPositions.inactive, inPositions.active,
                                                                   inTimer.GetProgress());
            return inTimer.IsDone();
        }

        private bool DoAnimateOut()
        {
            outTimer.Update(Time.deltaTime);
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(outPositions.active, outPositions.inactive,
                                                                   outTimer.GetProgress());
            return outTimer.IsDone();
        }

        private bool DoAnimateCount()
        {
            countTimer.Update(Time.deltaTime);
            // From 10 to 20 coins at progress 0.5, the widget shows 15. Convert.ToInt32 rounds to
            // the nearest integer and sends halves to even, so 12.5 shows as 12.
            float amount = Mathf.LerpUnclamped(previousCoins, coins, countTimer.GetProgress());
            amountText.text = Convert.ToInt32(amount).ToString();
            return countTimer.IsDone();
        }

        /// <summary>
        /// All three timers restart together because a sequence runs them one after another, and
        /// each must begin at zero.
        /// </summary>
        private void RestartTimers()
        {
            inTimer.Restart();
            countTimer.Restart();
            outTimer.Restart();
        }

        /// <summary>
        /// INACTIVE makes Update do nothing; each other value names the phase that Update advances.
        /// </summary>
        private enum State
        {
            INACTIVE,
            SIMPLE_IN,
            SIMPLE_COUNT,
            SIMPLE_OUT,
            SEQUENCE_IN,
            SEQUENCE_COUNT,
            SEQUENCE_OUT 
        }

    }
}
