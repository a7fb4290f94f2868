/*
 * Instantiates the level-up screen, constructs it with a level, a bonus and a close action, and
 * checks the texts and sound it shows and that it closes only once, then repeats while muted.
 */
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelUpTests : GameTest
{
    /// <summary>
    /// The holder is activated first because GetComponentInChildren skips inactive objects.
    /// </summary>
    private static string Text(GameObject holder)
    {
        holder.SetActive(true);
        return holder.GetComponentInChildren<TMPro.TextMeshPro>().text;
    }

    /// <summary>
    /// Taking the last matching source picks the most recent play of the level-up clip.
    /// </summary>
    private static AudioSource Effect()
    {
        return SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Last(s => s.clip == Prefabs.levelUpSound);
    }

    [Fact]
    public void LevelUpShowsLevelBonusAndUnlockedBetAndClosesOnce()
    {
        // Level 10 shows an unlocked bet of 250, and the 1000 bonus is printed with a thousands
        // separator.
        BonanzaLevelUpScreen screen = Object.Instantiate(Prefabs.LevelUp).GetComponent<BonanzaLevelUpScreen>();
        int closed = 0;
        screen.Construct(10, 1000, () => closed++);
        Host.Step();
        Assert.True(Effect().isPlaying);
        Assert.True(screen.betUnlockedTextGameObject.activeSelf);
        Assert.Equal("250", Text(screen.betUnlockedTextGameObject));
        Assert.Equal("10", Text(screen.levelTextGameObject));
        Assert.Equal("1,000", Text(screen.bonusTextGameObject));

        // Pressing OK and then Close still calls the close action once.
        screen.okButton.Press();
        screen.closeButton.Press();
        Host.Step();
        Assert.Equal(1, closed);
        Assert.True(screen == null);

        // Once muted the clip does not play; at level 11 no bet-unlock text is shown, and Close
        // counts at once, without waiting for a frame.
        GameSettingsManager.sharedManager().toggleMute();
        screen = Object.Instantiate(Prefabs.LevelUp).GetComponent<BonanzaLevelUpScreen>();
        screen.Construct(11, 1000, () => closed++);
        Host.Step();
        Assert.False(Effect().isPlaying);
        Assert.False(screen.betUnlockedTextGameObject.activeSelf);
        screen.closeButton.Press();
        Assert.Equal(2, closed);
    }
}
