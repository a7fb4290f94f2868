using UnityEngine;

/// <summary>
/// This is a utility class that generates 
/// score that is multiple of a given bonus denomination. 
/// The score is limited by the minimum and maximum bonus win
/// and is a multiple of the bonusDenomination score
/// </summary>
public class BonusScoreGenerator
{
    private int m_MinBonusWin;
    private int m_MaxBonusWin;
    private int m_LowestBonusDenomination;

    public static readonly int MAX_SCORE_MULTIPLYIER = 625;
    public static readonly int MIN_SCORE_MULTIPLYIER = 75;

    /// <summary>
    /// Nothing is checked here, so a zero denomination only fails later, on the integer division in
    /// GenerateBonusScore.
    /// </summary>
    public BonusScoreGenerator(int LowestBonusDenomination, int minBonusWin, int maxBonusWin)
    {
        m_LowestBonusDenomination = LowestBonusDenomination;
        m_MinBonusWin = minBonusWin;
        m_MaxBonusWin = maxBonusWin;
    }

    /// <summary>
    /// This method generates random score that is multiple of BonusDenomination.
    /// The random score lies between the minimum and maximum bonus win and 
    /// is a multiple of BonusDenomination
    /// </summary>
    /// <returns>
    /// The bonus score.
    /// </returns>
    public int GenerateBonusScore()
    {
        // Integer Random.Range excludes its upper bound. With denomination 10, min 75 and max 625:
        // ceil(7.5)=8 and 625/10=62, so results run from 80 to 610.
        return Random.Range(Mathf.CeilToInt((float)m_MinBonusWin / m_LowestBonusDenomination), m_MaxBonusWin / m_LowestBonusDenomination) * m_LowestBonusDenomination;
    }
}
