using System;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class BigWinTests : GameTest
{
    private readonly AudioClip spinClip = new AudioClip();

    public BigWinTests()
    {
        Host.PutResource("Sounds/spin", spinClip);
        SoundManager.sharedManager().playSpinSound();
    }

    private static AudioSource Playing(AudioClip clip)
    {
        return SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Last(s => s.clip == clip);
    }

    // Builds a big-win prefab the way the engine loads it: inactive, its fields set, then active.
    private static T Build<T>(Action<T> set) where T : MonoBehaviour
    {
        GameObject root = Make("WinScreen", null, false);
        T screen = root.AddComponent<T>();
        set(screen);
        root.SetActive(true);
        return screen;
    }

    [Fact]
    public void BigWinRollsTheAmountUpAndClosesOnTheSecondTapAfterASkip()
    {
        AudioClip counter = new AudioClip();
        Host.PutResource("Bonanza/Sounds/win_counter", counter);
        BonanzaBigWinScreen screen = Build<BonanzaBigWinScreen>(s =>
        {
            s.m_CloseButton = Add<tk2dUIItem>("close", s.gameObject);
            s.m_Title = Make("title", s.gameObject);
            s.m_Title.transform.localPosition = new Vector3(0, -600, 0);
            s.m_Amount = Add<TMPro.TextMeshPro>("amount", s.gameObject).gameObject;
            s.m_Amount.transform.localPosition = new Vector3(0, -500, 0);
            s.fallingCoinsEffect = Make("coins", s.gameObject);
        });
        GameObject coins = screen.fallingCoinsEffect;
        TMPro.TextMeshPro amount = screen.m_Amount.GetComponent<TMPro.TextMeshPro>();
        int closed = 0;
        IBigWinScreen bigWin = screen;
        bigWin.Construct(BIG_WIN_TYPE.BIG_WIN, 25000, "tag");
        bigWin.Show(() => closed++);

        Host.Step();
        Assert.False(Playing(spinClip).isPlaying);
        Assert.True(Playing(counter).isPlaying && Playing(counter).loop);
        Assert.Equal("0", amount.text);

        Host.Play(1.2f);
        Assert.InRange(float.Parse(amount.text, System.Globalization.CultureInfo.InvariantCulture), 12000, 13000);
        Assert.Equal(0, screen.m_Title.transform.localPosition.y, 0);
        Assert.Equal(100, screen.m_Amount.transform.localPosition.y, 0);

        screen.m_CloseButton.Press();
        Assert.False(Playing(counter).isPlaying);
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
        Assert.Equal(0, closed);

        screen.m_CloseButton.Press();
        Host.Step();
        Assert.True(Playing(spinClip).isPlaying);
        Assert.True(coins == null && screen == null);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void MegaWinScalesInThenCountsAndASkipEndsItAll()
    {
        AudioClip fire = new AudioClip();
        Host.PutResource("FireSoundClip", fire);
        BonanzaMegaWinScreen screen = Build<BonanzaMegaWinScreen>(s =>
        {
            s.m_CloseButton = Add<tk2dUIItem>("close", s.gameObject);
            s.m_Title = Make("title", s.gameObject);
            s.m_Title.transform.localScale = new Vector3(0, 0, 0);
            s.m_Amount = Add<TMPro.TextMeshPro>("amount", s.gameObject).gameObject;
            s.m_Amount.transform.localScale = new Vector3(0, 0, 0);
            s.fireEffect = Make("fire", s.gameObject);
        });
        GameObject fireEffect = screen.fireEffect;
        TMPro.TextMeshPro amount = screen.m_Amount.GetComponent<TMPro.TextMeshPro>();
        int closed = 0;
        IBigWinScreen megaWin = screen;
        megaWin.Construct(BIG_WIN_TYPE.MEGA_WIN, 1000000, "tag");
        megaWin.Show(() => closed++);

        Host.Play(1);
        Assert.True(Playing(fire).isPlaying && Playing(fire).loop);
        Assert.InRange(screen.m_Title.transform.localScale.x, 0.4f, 0.6f);
        Assert.Equal(0, screen.m_Amount.transform.localScale.x);

        Host.Play(2);
        Assert.Equal(1, screen.m_Title.transform.localScale.x);
        Assert.InRange(screen.m_Amount.transform.localScale.x, 0.4f, 0.6f);
        Assert.InRange(float.Parse(amount.text, System.Globalization.CultureInfo.InvariantCulture), 100000, 250000);

        screen.m_CloseButton.Press();
        Assert.False(Playing(fire).isPlaying);
        Assert.Equal(1, screen.m_Amount.transform.localScale.x);
        Assert.Equal("1,000,000", amount.text);
        Assert.Equal(0, closed);

        screen.m_CloseButton.Press();
        Host.Step();
        Assert.True(Playing(spinClip).isPlaying);
        Assert.True(fireEffect == null && screen == null);
        Assert.Equal(1, closed);
    }
}
