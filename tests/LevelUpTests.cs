using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class LevelUpTests : GameTest
{
    private static GameObject TextUnder(GameObject parent, string name)
    {
        GameObject holder = Make(name, parent);
        Add<TextMeshProComponent>("text", holder);
        return holder;
    }

    private static BonanzaLevelUpScreen Build(AudioClip sound)
    {
        GameObject root = Make("LevelUpScreen", null, false);
        BonanzaLevelUpScreen screen = root.AddComponent<BonanzaLevelUpScreen>();
        screen.okButton = Add<tk2dUIItem>("ok", root);
        screen.closeButton = Add<tk2dUIItem>("close", root);
        screen.m_soundEffect = sound;
        screen.levelTextGameObject = TextUnder(root, "level");
        screen.bonusTextGameObject = TextUnder(root, "bonus");
        screen.betUnlockedTextGameObject = TextUnder(root, "bet");
        screen.betUnlockedTextGameObject.SetActive(false);
        root.SetActive(true);
        return screen;
    }

    private static string Text(GameObject holder)
    {
        holder.SetActive(true);
        return holder.GetComponentInChildren<TMPro.TextMeshPro>().text;
    }

    private static AudioSource Effect(AudioClip clip)
    {
        return SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Single(s => s.clip == clip);
    }

    [Fact]
    public void LevelUpShowsLevelBonusAndUnlockedBetAndClosesOnce()
    {
        AudioClip sound = new AudioClip();
        BonanzaLevelUpScreen screen = Build(sound);
        int closed = 0;
        screen.Construct(10, 1000, () => closed++);
        Host.Step();
        Assert.True(Effect(sound).isPlaying);
        Assert.True(screen.betUnlockedTextGameObject.activeSelf);
        Assert.Equal("250", Text(screen.betUnlockedTextGameObject));
        Assert.Equal("10", Text(screen.levelTextGameObject));
        Assert.Equal("1,000", Text(screen.bonusTextGameObject));

        screen.okButton.Press();
        screen.closeButton.Press();
        Host.Step();
        Assert.Equal(1, closed);
        Assert.True(screen == null);

        GameSettingsManager.sharedManager().toggleMute();
        AudioClip mutedSound = new AudioClip();
        screen = Build(mutedSound);
        screen.Construct(11, 1000, () => closed++);
        Host.Step();
        Assert.False(Effect(mutedSound).isPlaying);
        Assert.False(screen.betUnlockedTextGameObject.activeSelf);
        screen.closeButton.Press();
        Assert.Equal(2, closed);
    }
}
