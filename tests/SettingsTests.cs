using System.Collections.Generic;
using MelriRia;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    private readonly Dictionary<string, int> built = new Dictionary<string, int>();
    private readonly AudioClip click = new AudioClip();

    private void Put(string path, System.Func<GameObject> build)
    {
        built[path] = 0;
        Host.PutResource(path, Host.Prefab(path, () =>
        {
            built[path]++;
            return build();
        }));
    }

    private static tk2dUIItem Button(string name, GameObject root)
    {
        tk2dUIItem button = Add<tk2dUIItem>(name, root);
        Add<tk2dSprite>("sprite", button.gameObject);
        return button;
    }

    public SettingsTests()
    {
        foreach (string path in new[] { "Lobby/SettingsScreen", "Bonanza/Lobby/SettingsScreen" })
        {
            Put(path, () =>
            {
                GameObject root = Make("SettingsScreen", null, false);
                SettingsScreen settings = root.AddComponent<SettingsScreen>();
                settings.muteButton = Button("mute", root);
                settings.toggleMuteButton = Button("toggleMute", root);
                settings.toggleMuteButton.gameObject.AddComponent<tk2dUISoundItem>().clickButtonSound = click;
                settings.paytableButton = Button("paytable", root);
                settings.supportButton = Button("support", root);
                settings.closeButton = Button("close", root);
                settings.moreCoinsButton = Button("moreCoins", root);
                settings.FBButtonObject = Button("signOut", root).gameObject;
                settings.versionLabel = Add<tk2dTextMesh>("version", root);
                return root;
            });
        }
        Put("Lobby/ContactUsScreen", () =>
        {
            GameObject root = Make("ContactUsScreen", null, false);
            root.AddComponent<ContactUsScreen>().playerIdText = Add<tk2dTextMesh>("playerId", root);
            return root;
        });
        Put("Global/PaytablePage", () => Make("PaytablePage"));
        Put("Lobby/WebPage", () => Make("WebPage"));
    }

    private static int SpriteId(tk2dUIItem button, string name)
    {
        tk2dSprite sprite = button.GetComponentInChildren<tk2dSprite>();
        return sprite.spriteId == sprite.GetSpriteIdByName(name) ? 1 : 0;
    }

    [Fact]
    public void EverySettingsButtonDoesItsJob()
    {
        GameObject lobby = Make("lobby");
        ISettingsScreen created = SettingsScreen.Create("tag", "device", lobby, new Player("p1", 0, 1));
        SettingsScreen settings = (SettingsScreen)created;
        int moreCoins = 0, closed = 0;
        created.onMoreCoins += () => moreCoins++;
        created.OnCloseAction = () => closed++;
        Host.Step();
        Assert.Same(lobby.transform, settings.transform.parent);
        Assert.Equal(-20, settings.transform.position.z);
        Assert.Equal("Version " + GameConfig.data.APP_VERSION, settings.versionLabel.text);
        Assert.Equal(2, SpriteId(settings.muteButton, "mute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_on"));

        settings.muteButton.Press();
        Assert.True(GameSettingsManager.sharedManager().getMuteSetting());
        Assert.Equal(2, SpriteId(settings.muteButton, "unmute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_mute"));
        Assert.Null(tk2dUIAudioManager.Instance.GetComponent<AudioSource>());
        settings.toggleMuteButton.Press();
        Assert.False(GameSettingsManager.sharedManager().getMuteSetting());
        Assert.Equal(2, SpriteId(settings.muteButton, "mute_btn") + SpriteId(settings.toggleMuteButton, "btn_setting_sound_on"));
        Assert.Same(click, tk2dUIAudioManager.Instance.GetComponent<AudioSource>().clip);

        settings.supportButton.Press();
        ContactUsScreen contactUs = Object.FindObjectOfType<ContactUsScreen>();
        Assert.Equal("tag", contactUs.resourceTag);
        Assert.Equal("p1", contactUs.playerIdText.text);
        settings.paytableButton.Press();
        Assert.Equal(1, built["Global/PaytablePage"]);
        Assert.Equal(new[] { "contact_us", "paytable" }, AnalyticsManager.sharedManager().events.GetRange(AnalyticsManager.sharedManager().events.Count - 2, 2));

        FacebookManager.instance.login(null, null, () => { }, () => { });
        settings.FBButtonObject.GetComponent<tk2dUIItem>().Press();
        Assert.False(FacebookManager.instance.isLoggedIn());
        settings.moreCoinsButton.Press();
        Assert.Equal(1, moreCoins);

        tk2dUIItem version = settings.versionLabel.GetComponent<tk2dUIItem>();
        for (int taps = 1; taps <= 11; taps++)
        {
            version.Press();
            Assert.Equal(taps >= 10 ? 1 : 0, built["Lobby/WebPage"]);
        }

        settings.closeButton.Press();
        Assert.Equal(1, closed);
        Host.Step();
        Assert.True(settings == null);
    }

    [Fact]
    public void LobbySettingsKeepTheVersionLabelPlainBesideAnFpsCounter()
    {
        Make("counter").AddComponent<FPSCounter>();
        SettingsScreen settings = (SettingsScreen)SettingsScreen.CreateLobbySettings("tag", "device", Make("lobby"), new Player("p1", 0, 1));
        Host.Step();
        Assert.Equal(1, built["Bonanza/Lobby/SettingsScreen"]);
        Assert.Null(settings.versionLabel.GetComponent<tk2dUIItem>());
    }
}
