/// <summary>
/// The kinds of bonus an IBonus reports; PREDEFINED is the only one.
/// </summary>
public enum BonusType
{
	PREDEFINED
}
