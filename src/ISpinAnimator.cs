/*
 * Callbacks for the end of a spin and for each symbol stopping, plus the spin state.
 */
using System;

public interface ISpinAnimator
{
	Action onAnimationEnd { get; set; }
	Action<Symbol> onSymbolStoppedOnReel { get; set; }
	bool isAnimatingSpin { get; }
	void handleInitialresultSetData(ResultSet resultSet);
}
