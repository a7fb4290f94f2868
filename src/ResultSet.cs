/// <summary>
/// An empty class, passed whole to ISpinAnimator.handleInitialresultSetData.
/// </summary>
public class ResultSet
{
}
