// The start, the host's part: builds one screen's objects as the engine would load them, shows
// it as the game's code does, plays frames, presses its buttons as a player would and prints
// what the screen shows and what its callbacks get.
using System;
using System.Linq;
using MelriRia;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Printed to standard error, with exit code 2, when the arguments match none of these forms.
    /// </summary>
    private const string Usage = "usage: dotnet run --project example -- bigwin AMOUNT | megawin AMOUNT | levelup LEVEL BONUS | dailybonus DAY FRIENDS | sack COINS tap|miss | settings";

    public static int Main(string[] args)
    {
        string screen = args.Length > 0 ? args[0] : "";
        // How many numbers each screen takes: settings 0, levelup and dailybonus 2, bigwin,
        // megawin and sack 1; any other name gives -1, which fails validation.
        int count = screen == "settings" ? 0 : screen == "levelup" || screen == "dailybonus" ? 2
            : screen == "bigwin" || screen == "megawin" || screen == "sack" ? 1 : -1;
        // Math.Max keeps the size at zero for an unknown screen, where count is -1 and a negative
        // array size would throw.
        long[] numbers = new long[Math.Max(count, 0)];
        // The length check runs first, so the index reads after it stay in range, and sack takes
        // one word more. Example: "sack 500 tap" has count 1 and length 3 = 1 + 1 + 1, parses 500
        // into numbers[0] and accepts "tap"; "levelup 5" fails on length.
        bool valid = count >= 0 && args.Length == count + 1 + (screen == "sack" ? 1 : 0)
            && Enumerable.Range(0, count).All(i => long.TryParse(args[i + 1], out numbers[i]))
            && (screen != "sack" || args[2] == "tap" || args[2] == "miss");
        if (!valid)
        {
            Console.Error.WriteLine(Usage);
            return 2;
        }

        // Reset comes before Install because the engine's reset clears the installed resources.
        Host.Reset();
        Prefabs.Install();
        // This runs after Install because the spin sound is loaded from the "Sounds/spin" resource
        // that Install puts there.
        SoundManager.sharedManager().playSpinSound();
        switch (screen)
        {
            case "bigwin": ShowWin(Prefabs.BigWin, BIG_WIN_TYPE.BIG_WIN, numbers[0]); break;
            case "megawin": ShowWin(Prefabs.MegaWin, BIG_WIN_TYPE.MEGA_WIN, numbers[0]); break;
            case "levelup": LevelUp((int)numbers[0], numbers[1]); break;
            case "dailybonus": DailyBonus((int)numbers[0], (int)numbers[1]); break;
            case "sack": Sack(numbers[0], args[2] == "tap"); break;
            // Validation leaves settings as the only screen that reaches default.
            default: Settings(); break;
        }
        return 0;
    }

    private static void Say(string format, params object[] args)
    {
        // Prefixes the engine's Time.time, five wide with two decimals: at 1.5 seconds a line
        // starts "[ 1.50s]".
        Console.WriteLine("[{0,5:0.00}s] {1}", Time.time, string.Format(format, args));
    }

    private static void ShowWin(GameObject prefab, BIG_WIN_TYPE type, long amount)
    {
        GameObject go = Object.Instantiate(prefab);
        // The screen is found through its interface type, so the same code serves both win
        // prefabs.
        IBigWinScreen screen = (IBigWinScreen)go.GetComponent(typeof(IBigWinScreen));
        screen.Construct(type, amount, "Bonanza");
        screen.Show(() => Say("onClose called"));
        Transform title = go.transform.FindChild("title");
        TMPro.TextMeshPro amountText = go.GetComponentInChildren<TMPro.TextMeshPro>();
        tk2dUIItem close = go.GetComponentInChildren<tk2dUIItem>();
        // Four half-second plays cover two seconds, printing the title's y and scale and the
        // amount text after each.
        for (int i = 0; i < 4; i++)
        {
            Host.Play(0.5f);
            Say("title at y {0:0}, scale {1:0.00}; amount shows {2}", title.localPosition.y, title.localScale.x, amountText.text);
        }
        // Two taps on close: the state is printed after the first, and after the second a frame is
        // played before checking whether the object is gone.
        close.Press();
        Say("tap: title at y {0:0}, scale {1:0.00}; amount shows {2}", title.localPosition.y, title.localScale.x, amountText.text);
        close.Press();
        Host.Step();
        // UnityEngine.Object's == reports a destroyed object as null, so go == null is true once
        // the screen has been destroyed.
        Say("tap: screen closed {0}", go == null);
    }

    private static string Text(GameObject holder)
    {
        // A hidden holder prints "(hidden)" instead of its text; otherwise the TextMeshPro under
        // it, from Prefabs.TextUnder, is read.
        return holder.activeSelf ? holder.GetComponentInChildren<TMPro.TextMeshPro>().text : "(hidden)";
    }

    private static void LevelUp(int level, long bonus)
    {
        BonanzaLevelUpScreen screen = Object.Instantiate(Prefabs.LevelUp).GetComponent<BonanzaLevelUpScreen>();
        screen.Construct(level, bonus, () => Say("onClose called"));
        // One frame plays before the texts are read, so whatever the screen writes on its first
        // frame shows.
        Host.Step();
        Say("level {0}, bonus {1}, new maximum bet {2}", Text(screen.levelTextGameObject), Text(screen.bonusTextGameObject), Text(screen.betUnlockedTextGameObject));
        screen.okButton.Press();
        Host.Step();
        Say("OK: screen closed {0}", screen == null);
    }

    private static void DailyBonus(int day, int friends)
    {
        FacebookManager.instance.friends = Enumerable.Range(1, friends).Select(i => "friend " + i).ToList();
        // A fresh player with balance 1000 and the given day as its days played.
        Player player = new Player("player-1", 1000, day);
        // The lobby is built by hand, not from a prefab, with a balance text for setBalance to
        // write.
        LobbyGUI lobby = Prefabs.Add<LobbyGUI>("Lobby", null);
        lobby.balanceText = Prefabs.Add<tk2dTextMesh>("balance", lobby.gameObject);
        BonanzaDailyBonus bonus = Object.Instantiate(Prefabs.DailyBonus).GetComponent<BonanzaDailyBonus>();
        bonus.Construct(player, lobby);
        bonus.Show(() => Say("onScreenClose called"));
        Host.Step();
        // The blue sprite's id is looked up once and compared with each friend's current spriteId
        // to count the blue ones.
        int blue = bonus.friends[0].GetSpriteIdByName(bonus.blueFriend);
        Say("days {0}; day {1} selected; {2} friends blue; today {3}, total {4}", string.Join(" ", bonus.daysAmountTexts.Select(t => t.text)),
            Array.FindIndex(bonus.selectionBoxes, b => b.activeSelf) + 1, bonus.friends.Count(f => f.spriteId == blue), bonus.todayText.text, bonus.totalText.text);
        bonus.inviteButton.Press();
        Say("invite: signed in {0}, app requests sent {1}", FacebookManager.instance.isLoggedIn(), FacebookManager.instance.appRequestsSent);
        bonus.collectButton.Press();
        Host.Step();
        // Balance, the lobby's text and whether the screen is gone are read after one frame, so a
        // pending destroy has run.
        Say("collect: balance {0}, lobby shows {1}, screen closed {2}", player.getBalance(), lobby.balanceText.text, bonus == null);
    }

    private static void Sack(long coins, bool tap)
    {
        GameObject go = Object.Instantiate(Prefabs.FlyingSack);
        BonanzaFlyingSack sack = go.GetComponent<BonanzaFlyingSack>();
        IFlyingSackScreen screen = sack;
        // Before StartMoving, the sack gets the coin amount with a total bet of 10, a target at
        // (500, 800, 0) and a close action.
        screen.setInitialCoinAmount(coins, 10);
        screen.informAboutCoinTargetPosition(new Vector3(500, 800, 0));
        screen.setOnClosedAction((amount, pressed) => Say("closed action gets ({0}, {1})", amount, pressed));
        screen.StartMoving();
        // The sack moves for 1.2 seconds before the optional tap.
        Host.Play(1.2f);
        Say("sack at {0}", sack.m_SackObject.transform.position);
        if (tap)
        {
            sack.m_SackObject.GetComponentInChildren<tk2dUIItem>().Press();
            Say("tap: sack stops at {0}; shows \"{1}\"", sack.m_SackObject.transform.position, sack.scoreTextObj.GetComponent<TMPro.TextMeshPro>().text);
        }
        // Plays half-seconds until the screen's own object is destroyed; the loop has no other
        // exit.
        while (go != null)
        {
            Host.Play(0.5f);
            int landed = Prefabs.made.Count(c => c.name == "Coin" && !c.activeSelf);
            // go is checked again because the play just done may have destroyed it; that last pass
            // prints the coin count, and the loop then ends.
            if (go == null) Say("screen closed; {0} coins landed", landed);
            else Say("sack at {0}; {1} coins landed", sack.m_SackObject.transform.position, landed);
        }
    }

    private static void Settings()
    {
        // Create gets the tag "Lobby", a device id, a new "Lobby" object and a player; the
        // returned interface is cast back to SettingsScreen to reach its fields.
        ISettingsScreen screen = SettingsScreen.Create("Lobby", "device-1", Prefabs.Make("Lobby"), new Player("player-1", 1000, 1));
        screen.onMoreCoins += () => Say("more coins listener called");
        screen.OnCloseAction = () => Say("OnCloseAction called");
        // One frame plays before the version label is read.
        Host.Step();
        SettingsScreen settings = (SettingsScreen)screen;
        Say("version label shows \"{0}\"", settings.versionLabel.text);
        settings.muteButton.Press();
        Say("mute: muted {0}", GameSettingsManager.sharedManager().getMuteSetting());
        settings.toggleMuteButton.Press();
        // The click sound is reported through the clip on tk2dUIAudioManager's AudioSource.
        Say("sound toggle: muted {0}, click sound played {1}", GameSettingsManager.sharedManager().getMuteSetting(), tk2dUIAudioManager.Instance.GetComponent<AudioSource>().clip.name);
        settings.supportButton.Press();
        Say("support: contact form shows player id {0}", Object.FindObjectOfType<ContactUsScreen>().playerIdText.text);
        settings.paytableButton.Press();
        // The last object in made names the page that opened; AnalyticsManager keeps each reported
        // event name, and they are listed here.
        Say("paytable: opened {0}; analytics got {1}", Prefabs.made.Last().name, string.Join(", ", AnalyticsManager.sharedManager().events));
        // Signs in first, with no player or permissions, so the sign-out press acts on a signed-in
        // account.
        FacebookManager.instance.login(null, null, () => Say("signed in"), null);
        settings.FBButtonObject.GetComponent<tk2dUIItem>().Press();
        Say("sign out: signed in {0}", FacebookManager.instance.isLoggedIn());
        settings.moreCoinsButton.Press();
        // Ten presses on the version label's tk2dUIItem, after which the last made object's name
        // is printed.
        for (int i = 0; i < 10; i++) settings.versionLabel.GetComponent<tk2dUIItem>().Press();
        Say("ten taps on the version label opened {0}", Prefabs.made.Last().name);
        settings.closeButton.Press();
        // A frame plays so the close has run before settings == null is checked.
        Host.Step();
        Say("close: screen closed {0}", settings == null);
    }
}
