// The host's part: the game's prefabs, built as the engine would load them (the root inactive,
// the fields the inspector would set, then active on Instantiate), and the assets the screens
// load from Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;

public static class Prefabs
{
    // Every object a prefab made, newest last.
    public static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// The clips are bare named objects; Program reads a played clip's name, such as "click", to
    /// tell which sound ran.
    /// </summary>
    public static readonly AudioClip spinSound = new AudioClip { name = "spin" };
    public static readonly AudioClip winCounterSound = new AudioClip { name = "win_counter" };
    public static readonly AudioClip fireSound = new AudioClip { name = "fire" };
    public static readonly AudioClip coinFallsSound = new AudioClip { name = "CoinFalls" };
    /// <summary>
    /// levelUpSound and clickSound are not put under Resources: the level-up screen and the
    /// toggle-mute button get them straight through fields set below.
    /// </summary>
    public static readonly AudioClip levelUpSound = new AudioClip { name = "level_up" };
    public static readonly AudioClip clickSound = new AudioClip { name = "click" };

    /// <summary>
    /// With parent null the object stays at the top level. Children made here are active by
    /// default, so under an inactive prefab root they become active in the hierarchy only once the
    /// root is.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes an active child object, adds one T to it and returns that component rather than the
    /// object.
    /// </summary>
    public static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Hands Host.Prefab a builder for one prefab: an inactive root carrying a T, filled in by set,
    /// then recorded in made.
    /// </summary>
    private static GameObject Prefab<T>(string name, Action<T> set) where T : Component
    {
        return Host.Prefab(name, () =>
        {
            // The root starts inactive, like a loaded prefab, so set fills its fields before
            // Instantiate activates anything.
            GameObject root = Make(name, null, false);
            set(root.AddComponent<T>());
            made.Add(root);
            return root;
        });
    }

    // Puts the assets under their Resources paths; the engine's reset clears them.
    public static void Install()
    {
        // These are the paths the game code loads by; SoundManager.playSpinSound asks for
        // "Sounds/spin".
        Host.PutResource("Sounds/spin", spinSound);
        Host.PutResource("Bonanza/Sounds/win_counter", winCounterSound);
        Host.PutResource("FireSoundClip", fireSound);
        Host.PutResource("CoinFalls", coinFallsSound);
        // A root with only a MelriRia.Screen; the empty setter leaves nothing else to fill.
        Host.PutResource("Global/InputBlockingScreen", Prefab<MelriRia.Screen>("InputBlockingScreen", s => { }));
        // Both settings paths get the same SetSettings fields; only the root's name differs.
        Host.PutResource("Lobby/SettingsScreen", Prefab<SettingsScreen>("SettingsScreen", SetSettings));
        Host.PutResource("Bonanza/Lobby/SettingsScreen", Prefab<SettingsScreen>("LobbySettingsScreen", SetSettings));
        // ContactUsScreen.setSupportFormData writes the player's id into playerIdText, which
        // Program reads after pressing support.
        Host.PutResource("Lobby/ContactUsScreen", Prefab<ContactUsScreen>("ContactUsScreen", s => s.playerIdText = Add<tk2dTextMesh>("playerId", s.gameObject)));
        // Program tells which page opened by printing the name of the last object in made, so
        // these root names are what it shows.
        Host.PutResource("Global/PaytablePage", Prefab<tk2dSprite>("PaytablePage", s => { }));
        Host.PutResource("Lobby/WebPage", Prefab<tk2dSprite>("WebPage", s => { }));
    }

    /// <summary>
    /// A button is a tk2dUIItem on its own object, with a tk2dSprite child named "sprite" beneath
    /// it.
    /// </summary>
    private static tk2dUIItem Button(string name, GameObject root)
    {
        tk2dUIItem button = Add<tk2dUIItem>(name, root);
        Add<tk2dSprite>("sprite", button.gameObject);
        return button;
    }

    private static void SetSettings(SettingsScreen s)
    {
        s.muteButton = Button("mute", s.gameObject);
        s.toggleMuteButton = Button("toggleMute", s.gameObject);
        // Only the toggle-mute button gets a click sound; after pressing it, Program prints the
        // clip name on the audio manager's source.
        s.toggleMuteButton.gameObject.AddComponent<tk2dUISoundItem>().clickButtonSound = clickSound;
        s.paytableButton = Button("paytable", s.gameObject);
        s.supportButton = Button("support", s.gameObject);
        s.closeButton = Button("close", s.gameObject);
        s.moreCoinsButton = Button("moreCoins", s.gameObject);
        // Only the sign-out button's GameObject is kept; Program finds its tk2dUIItem again with
        // GetComponent.
        s.FBButtonObject = Button("signOut", s.gameObject).gameObject;
        s.versionLabel = Add<tk2dTextMesh>("version", s.gameObject);
    }

    /// <summary>
    /// Title and amount start below the root, at y -600 and -500; Program prints the title's y and
    /// scale every half second from this start.
    /// </summary>
    public static readonly GameObject BigWin = Prefab<BonanzaBigWinScreen>("BigWinScreen", s =>
    {
        s.m_CloseButton = Add<tk2dUIItem>("close", s.gameObject);
        s.m_Title = Make("title", s.gameObject);
        s.m_Title.transform.localPosition = new Vector3(0, -600, 0);
        // The amount is this prefab's only TextMeshPro and close its only tk2dUIItem, so Program's
        // GetComponentInChildren calls find exactly these.
        s.m_Amount = Add<TMPro.TextMeshPro>("amount", s.gameObject).gameObject;
        s.m_Amount.transform.localPosition = new Vector3(0, -500, 0);
        s.fallingCoinsEffect = Make("fallingCoins", s.gameObject);
    });

    /// <summary>
    /// Here title and amount start at scale zero instead of offset; Program prints the title's
    /// scale alongside its y.
    /// </summary>
    public static readonly GameObject MegaWin = Prefab<BonanzaMegaWinScreen>("MegaWinScreen", s =>
    {
        s.m_CloseButton = Add<tk2dUIItem>("close", s.gameObject);
        s.m_Title = Make("title", s.gameObject);
        s.m_Title.transform.localScale = new Vector3(0, 0, 0);
        s.m_Amount = Add<TMPro.TextMeshPro>("amount", s.gameObject).gameObject;
        s.m_Amount.transform.localScale = new Vector3(0, 0, 0);
        s.fireEffect = Make("fire", s.gameObject);
    });

    /// <summary>
    /// A holder with a child "text" whose TextMeshProComponent brings a TMPro.TextMeshPro through
    /// its RequireComponent; Program.Text reads that TextMeshPro beneath the holder.
    /// </summary>
    private static GameObject TextUnder(string name, GameObject parent)
    {
        GameObject holder = Make(name, parent);
        Add<TextMeshProComponent>("text", holder);
        return holder;
    }

    public static readonly GameObject LevelUp = Prefab<BonanzaLevelUpScreen>("LevelUpScreen", s =>
    {
        s.okButton = Add<tk2dUIItem>("ok", s.gameObject);
        s.closeButton = Add<tk2dUIItem>("close", s.gameObject);
        s.m_soundEffect = levelUpSound;
        s.levelTextGameObject = TextUnder("level", s.gameObject);
        s.bonusTextGameObject = TextUnder("bonus", s.gameObject);
        s.betUnlockedTextGameObject = TextUnder("betUnlocked", s.gameObject);
        // The bet-unlocked holder starts inactive, so Program.Text prints "(hidden)" for it unless
        // something activates it.
        s.betUnlockedTextGameObject.SetActive(false);
    });

    public static readonly GameObject DailyBonus = Prefab<BonanzaDailyBonus>("DailyBonus", s =>
    {
        s.grayFriend = "friend_gray";
        s.blueFriend = "friend_blue";
        s.collectButton = Add<tk2dUIItem>("collect", s.gameObject);
        s.inviteButton = Add<tk2dUIItem>("invite", s.gameObject);
        // Five amounts set every array length below: one day text, selection box and friend sprite
        // per amount, at matching indexes.
        s.daysAmounts = new float[] { 100, 200, 300, 400, 500 };
        // ToArray runs each Select once, so each array holds five distinct objects, all named
        // alike.
        s.daysAmountTexts = s.daysAmounts.Select(a => Add<TMPro.TextMeshPro>("day", s.gameObject)).ToArray();
        // Selection boxes start active, as Make leaves them; Program reports the first active box
        // as the selected day.
        s.selectionBoxes = s.daysAmounts.Select(a => Make("selection", s.gameObject)).ToArray();
        s.friends = s.daysAmounts.Select(a => Add<tk2dSprite>("friend", s.gameObject)).ToArray();
        // Every friend starts on the gray sprite; Program counts the friends whose sprite id
        // equals the blue sprite's.
        foreach (tk2dSprite friend in s.friends) friend.SetSprite(s.grayFriend);
        s.todayText = Add<TMPro.TextMeshPro>("today", s.gameObject);
        s.totalText = Add<TMPro.TextMeshPro>("total", s.gameObject);
    });

    /// <summary>
    /// A coin is a root with only a SpriteRenderer; Program counts landed coins as objects in made
    /// named "Coin" that are inactive.
    /// </summary>
    public static readonly GameObject Coin = Prefab<SpriteRenderer>("Coin", s => { });

    public static readonly GameObject FlyingSack = Prefab<BonanzaFlyingSack>("FlyingSack", s =>
    {
        s.m_SackObject = Make("sack", s.gameObject);
        // The tappable body is a child of the sack, so Program reaches its tk2dUIItem through
        // m_SackObject.GetComponentInChildren.
        GameObject body = Make("body", s.m_SackObject);
        body.AddComponent<Animator>();
        body.AddComponent<tk2dUIItem>();
        s.scoreTextObj = Add<TextMeshProComponent>("score", s.gameObject).gameObject;
        // Coin is declared above FlyingSack, and static fields initialize in textual order, so
        // Coin is already assigned when this initializer runs.
        s.coinPrefab = Coin;
        // ParticleSystemComponent's RequireComponent adds the ParticleSystem that the next line
        // finds and starts while the prefab is built.
        s.particlesObj = Add<ParticleSystemComponent>("particles", s.gameObject).gameObject;
        s.particlesObj.GetComponent<ParticleSystem>().Play();
        s.sackPath = Add<GoDummyPath>("path", s.gameObject);
        // Two nodes give one straight segment, 2000 units along x.
        s.sackPath.nodes = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(2000, 0, 0) };
        s.m_instructionsScreen = Make("instructions", s.gameObject);
    });
}
