/*
 * Checks game logic that needs no scene wiring: the kind and amount each win type reports, the
 * range and step of generated bonus scores, and the defaults of the base bonus component.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Prefabs;

public class CoreTests : GameTest
{
    [Fact]
    public void EachWinReportsItsKindAndAmount()
    {
        // mega is the only win carrying 5000; every other win carries 600, so the amount check
        // below chooses by reference.
        BigWin mega = new BigWin(5000, BIG_WIN_TYPE.MEGA_WIN);
        Assert.Equal(BIG_WIN_TYPE.MEGA_WIN, mega.getBigWinType());
        var wins = new Dictionary<IWin, WIN_TYPE>
        {
            { mega, WIN_TYPE.BIG_WIN },
            { new BonusWin(600, 60, 10), WIN_TYPE.BONUS },
            { new FlyingSackWin(600, SackWinType.COINS), WIN_TYPE.FLYING_SACK },
            { new LevelUp(600), WIN_TYPE.LEVEL_UP },
            { new LineWin(600), WIN_TYPE.LINE },
        };
        foreach (var win in wins)
        {
            Assert.Equal(win.Value, win.Key.getWinType());
            Assert.Equal(win.Key == mega ? 5000 : 600, win.Key.getWinAmount());
        }
    }

    [Fact]
    public void BonusScoresAreMultiplesOfTheDenominationWithinBounds()
    {
        // With a denomination of 10 and the generator's own multiplier bounds, all 5000 draws are
        // multiples of 10 in 80..610, and both 80 and 610 turn up, so both ends of the range can
        // be produced.
        BonusScoreGenerator generator = new BonusScoreGenerator(10, BonusScoreGenerator.MIN_SCORE_MULTIPLYIER, BonusScoreGenerator.MAX_SCORE_MULTIPLYIER);
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 5000; i++)
        {
            int score = generator.GenerateBonusScore();
            Assert.Equal(0, score % 10);
            Assert.InRange(score, 80, 610);
            seen.Add(score);
        }
        Assert.Contains(80, seen);
        Assert.Contains(610, seen);
    }

    [Fact]
    public void BaseBonusIsPredefinedAndNeverEnds()
    {
        // The base component reports PREDEFINED, exposes the denominator it was given as
        // LOWEST_BONUS_DENOMINATOR, and after a simulated second it still has not called its end
        // callback.
        IBonus bonus = Make("bonus").AddComponent<AbstractBonus>();
        bonus.SetBonusDenominator(25);
        bool ended = false;
        bonus.StartBonus(100, score => ended = true);
        Host.Play(1);
        Assert.Equal(BonusType.PREDEFINED, bonus.getBonusType());
        Assert.Equal(25, ((AbstractBonus)bonus).LOWEST_BONUS_DENOMINATOR);
        Assert.False(ended);
    }
}
