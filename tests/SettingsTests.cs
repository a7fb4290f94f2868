/*
 * Creates the settings screen under a lobby and presses each of its buttons, checking the mute
 * state and icons, the screens and pages opened, the analytics events, the Facebook logout, the
 * more-coins event, the hidden web page reached by tapping the version label, and closing. The
 * lobby variant is checked for a version label that cannot be tapped.
 */
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static Prefabs;

public class SettingsTests : GameTest
{
    /// <summary>
    /// Counts every object built under that name, including ones already destroyed.
    /// </summary>
    private static int Built(string name)
    {
        return Prefabs.made.Count(made => made.name == name);
    }

    /// <summary>
    /// Returns 1 or 0, so summing two buttons and expecting 2 checks both icons at once.
    /// </summary>
    private static int SpriteId(tk2dUIItem button, string name)
    {
        tk2dSprite sprite = button.GetComponentInChildren<tk2dSprite>();
        return sprite.spriteId == sprite.GetSpriteIdByName(name) ? 1 : 0;
    }

    [Fact]
    public void EverySettingsButtonDoesItsJob()
    {
        // The lobby is placed off the origin, yet the parented screen ends at world (0, 0, -20),
        // so stack depth is set in world space.
        GameObject lobby = Make("lobby");
        lobby.transform.position = new Vector3(100, 50, -5);
        ISettingsScreen created = SettingsScreen.Create("tag", "device", lobby, new Player("p1", 0, 1));
        SettingsScreen settings = (SettingsScreen)created;
        int moreCoins = 0, closed = 0;
        created.onMoreCoins += () => moreCoins++;
        created.OnCloseAction = () => closed++;
        Host.Step();
        Assert.Same(lobby.transform, settings.transform.parent);
        Assert.Equal(new Vector3(0, 0, -20), settings.transform.position);
        Assert.Equal("Version " + GameConfig.data.APP_VERSION, settings.versionLabel.text);
        Assert.Equal(2, SpriteId(settings.muteButton, "mute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_on"));

        // Muting flips both icons and removes the click sound's AudioSource; toggling back
        // restores the icons and the click clip.
        settings.muteButton.Press();
        Assert.True(GameSettingsManager.sharedManager().getMuteSetting());
        Assert.Equal(2, SpriteId(settings.muteButton, "unmute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_mute"));
        Assert.Null(tk2dUIAudioManager.Instance.GetComponent<AudioSource>());
        settings.toggleMuteButton.Press();
        Assert.False(GameSettingsManager.sharedManager().getMuteSetting());
        Assert.Equal(2, SpriteId(settings.muteButton, "mute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_on"));
        Assert.Same(Prefabs.clickSound, tk2dUIAudioManager.Instance.GetComponent<AudioSource>().clip);

        // Support opens the contact screen with the tag and the player id; paytable builds one
        // page, and these two actions are the last two analytics events.
        settings.supportButton.Press();
        ContactUsScreen contactUs = Object.FindObjectOfType<ContactUsScreen>();
        Assert.Equal("tag", contactUs.resourceTag);
        Assert.Equal("p1", contactUs.playerIdText.text);
        settings.paytableButton.Press();
        Assert.Equal(1, Built("PaytablePage"));
        Assert.Equal(new[] { "contact_us", "paytable" }, AnalyticsManager.sharedManager().events.GetRange(AnalyticsManager.sharedManager().events.Count - 2, 2));

        // The Facebook button logs out a logged-in user.
        FacebookManager.instance.login(null, null, () => { }, () => { });
        settings.FBButtonObject.GetComponent<tk2dUIItem>().Press();
        Assert.False(FacebookManager.instance.isLoggedIn());
        settings.moreCoinsButton.Press();
        Assert.Equal(1, moreCoins);

        // The web page is built on the tenth tap and not again on the eleventh.
        tk2dUIItem version = settings.versionLabel.GetComponent<tk2dUIItem>();
        for (int taps = 1; taps <= 11; taps++)
        {
            version.Press();
            Assert.Equal(taps >= 10 ? 1 : 0, Built("WebPage"));
        }

        // Close calls the close action once; the screen is gone after the next frame.
        settings.closeButton.Press();
        Assert.Equal(1, closed);
        Host.Step();
        Assert.True(settings == null);
    }

    [Fact]
    public void LobbySettingsKeepTheVersionLabelPlainBesideAnFpsCounter()
    {
        // With an FPS counter present, the lobby variant's version label has no tk2dUIItem, so it
        // cannot be tapped.
        Make("counter").AddComponent<FPSCounter>();
        SettingsScreen settings = (SettingsScreen)SettingsScreen.CreateLobbySettings("tag", "device", Make("lobby"), new Player("p1", 0, 1));
        Host.Step();
        Assert.Equal(1, Built("LobbySettingsScreen"));
        Assert.Null(settings.versionLabel.GetComponent<tk2dUIItem>());
    }
}
