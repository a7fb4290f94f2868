/*
 * Base MonoBehaviour for bonuses that holds the bonus denominator, a resource request tag and an
 * instructions flag; subclasses override StartBonus and getBonusType to supply behaviour.
 */
using UnityEngine;

public class AbstractBonus : MonoBehaviour, IBonus
{
    #region Public properties

    public int LOWEST_BONUS_DENOMINATOR;
    private bool m_ShowInstructions;

    [HideInInspector]
    public string resourceRequestTag;

    public bool ShouldShowInstructions
    {
        get
        {
            return m_ShowInstructions;
        }
        set
        {
            m_ShowInstructions = value;
        }
    }

    #endregion

    public virtual void SetBonusDenominator(int bonusDenominator)
    {
        LOWEST_BONUS_DENOMINATOR = bonusDenominator;
    }

    public virtual void SetResourceRequestTag(string resourceRequestTag)
    {
        this.resourceRequestTag = resourceRequestTag;
    }

    /// <summary>
    /// The base body is empty, so onBonusEnd is only invoked if a subclass overrides this.
    /// </summary>
    public virtual void StartBonus(int scoreAmount, System.Action<int> onBonusEnd)
    {
    }

    /// <summary>
    /// Subclasses that do not override this report PREDEFINED.
    /// </summary>
    public virtual BonusType getBonusType()
    {
        return BonusType.PREDEFINED;
    }
}
