/// <summary>
/// An empty class; ISpinAnimator passes its instances to onSymbolStoppedOnReel.
/// </summary>
public class Symbol
{
}
