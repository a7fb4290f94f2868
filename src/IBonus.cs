/// <summary>
/// A bonus game: set its denominator and tag, then StartBonus, which reports an int through
/// onBonusEnd.
/// </summary>
public interface IBonus
{
	bool ShouldShowInstructions { get; set; }
	void SetBonusDenominator(int bonusDenominator);
	void SetResourceRequestTag(string resourceRequestTag);
	void StartBonus(int scoreAmount, System.Action<int> onBonusEnd);
	BonusType getBonusType();
}
