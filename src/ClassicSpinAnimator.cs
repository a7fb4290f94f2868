/*
 * Tracks a spin animation over a reel grid, with one tween-chain slot per column, a flag saying
 * whether a spin is running, and callbacks for the end of a spin and for symbols stopping. Ending
 * the animation clears the flag, resets the reels and then fires the end callback.
 */
using UnityEngine;
using System;
using MelriRia;

public class ClassicSpinAnimator : MonoBehaviour, ISpinAnimator
{
    private ReelSystem reelSystem;

    private Vector3[] reelsStartPredictions;

    private GoTweenChain[] reelsChains;

    private AudioSource reelStopAnimation;

    private Action _onAnimationEnd;

    private Action<Symbol> _onSymbolStoppedOnReel;

    private bool _isAnimatingSpin = false;

    public ClassicSpinAnimator(ReelSystem reelSystem, MachineTableDimensions tableDimensions)
    {
        int numOfColumns = tableDimensions.numOfColumns;
        // One chain slot per column, each entry starting as null.
        this.reelsChains = new GoTweenChain[numOfColumns];
        this.reelSystem = reelSystem;
        this.isAnimatingSpin = false;
    }

    public Action onAnimationEnd
    {
        get
        {
            return _onAnimationEnd;
        }
        set
        {
            _onAnimationEnd = value;
        }
    }

    public Action<Symbol> onSymbolStoppedOnReel
    {
        get
        {
            return _onSymbolStoppedOnReel;
        }
        set
        {
            _onSymbolStoppedOnReel = value;
        }
    }

    public bool isAnimatingSpin
    {
        get
        {
            return _isAnimatingSpin;
        }
        private set
        {
            _isAnimatingSpin = value;
        }
    }

    private void animationEnd()
    {
        // The flag is cleared and the reels are reset before the callback runs, so the handler
        // sees an idle animator. onAnimationEnd must be assigned first, because Invoke on a null
        // delegate throws.
        this.isAnimatingSpin = false;
        this.reelSystem.ResetReelsPosition();
        onAnimationEnd.Invoke();
    }

    public void handleInitialresultSetData(ResultSet resultSet)
    {
    }
}
