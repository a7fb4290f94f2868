using System;

public interface ISpinAnimator
{
	Action onAnimationEnd { get; set; }
	Action<Symbol> onSymbolStoppedOnReel { get; set; }
	bool f_isAnimatingSpin { get; }
	void handleInitialresultSetData(ResultSet resultSet);
}
