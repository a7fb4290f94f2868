using System;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BigWinTests : GameTest
{
    public BigWinTests()
    {
        SoundManager.sharedManager().playSpinSound();
    }

    private static AudioSource Playing(AudioClip clip)
    {
        return SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Last(s => s.clip == clip);
    }

    [Fact]
    public void BigWinRollsTheAmountUpAndClosesOnTheSecondTapAfterASkip()
    {
        BonanzaBigWinScreen screen = Object.Instantiate(Prefabs.BigWin).GetComponent<BonanzaBigWinScreen>();
        GameObject coins = screen.fallingCoinsEffect;
        TMPro.TextMeshPro amount = screen.m_Amount.GetComponent<TMPro.TextMeshPro>();
        int closed = 0;
        IBigWinScreen bigWin = screen;
        bigWin.Construct(BIG_WIN_TYPE.BIG_WIN, 25000, "tag");
        bigWin.Show(() => closed++);

        Host.Step();
        Assert.False(Playing(Prefabs.spinSound).isPlaying);
        Assert.True(Playing(Prefabs.winCounterSound).isPlaying && Playing(Prefabs.winCounterSound).loop);
        Assert.Equal("0", amount.text);

        Host.Play(1.2f);
        Assert.InRange(float.Parse(amount.text, System.Globalization.CultureInfo.InvariantCulture), 12000, 13000);
        Assert.Equal(0, screen.m_Title.transform.localPosition.y, 0);
        Assert.Equal(100, screen.m_Amount.transform.localPosition.y, 0);

        screen.m_CloseButton.Press();
        Assert.False(Playing(Prefabs.winCounterSound).isPlaying);
        Assert.Equal("25,000", amount.text);
        Assert.Equal(100, screen.m_Amount.transform.localPosition.y);
        float smallest = 1, largest = 0;
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            smallest = Math.Min(smallest, screen.m_Title.transform.localScale.x);
            largest = Math.Max(largest, screen.m_Title.transform.localScale.x);
        }
        Assert.Equal(0.9f, smallest, 2);
        Assert.Equal(1f, largest, 2);
        float beat = screen.m_Title.transform.localScale.x;
        Host.Step();
        Assert.NotEqual(beat, screen.m_Title.transform.localScale.x);
        Assert.Equal(0, closed);

        screen.m_CloseButton.Press();
        Host.Step();
        Assert.True(Playing(Prefabs.spinSound).isPlaying);
        Assert.True(coins == null && screen == null);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void MegaWinScalesInThenCountsAndASkipEndsItAll()
    {
        BonanzaMegaWinScreen screen = Object.Instantiate(Prefabs.MegaWin).GetComponent<BonanzaMegaWinScreen>();
        GameObject fireEffect = screen.fireEffect;
        TMPro.TextMeshPro amount = screen.m_Amount.GetComponent<TMPro.TextMeshPro>();
        int closed = 0;
        IBigWinScreen megaWin = screen;
        megaWin.Construct(BIG_WIN_TYPE.MEGA_WIN, 1000000, "tag");
        megaWin.Show(() => closed++);

        Host.Play(1);
        Assert.True(Playing(Prefabs.fireSound).isPlaying && Playing(Prefabs.fireSound).loop);
        Assert.InRange(screen.m_Title.transform.localScale.x, 0.4f, 0.6f);
        Assert.Equal(0, screen.m_Amount.transform.localScale.x);

        Host.Play(2);
        Assert.Equal(1, screen.m_Title.transform.localScale.x);
        Assert.InRange(screen.m_Amount.transform.localScale.x, 0.4f, 0.6f);
        Assert.InRange(float.Parse(amount.text, System.Globalization.CultureInfo.InvariantCulture), 100000, 250000);

        screen.m_CloseButton.Press();
        Assert.False(Playing(Prefabs.fireSound).isPlaying);
        Assert.Equal(1, screen.m_Amount.transform.localScale.x);
        Assert.Equal("1,000,000", amount.text);
        Assert.Equal(0, closed);

        screen.m_CloseButton.Press();
        Host.Step();
        Assert.True(Playing(Prefabs.spinSound).isPlaying);
        Assert.True(fireEffect == null && screen == null);
        Assert.Equal(1, closed);
    }
}
