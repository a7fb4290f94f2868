/*
 * Settings popup with mute, paytable, support, more-coins, Facebook logout and close buttons. One
 * of the static Create methods builds it from a prefab, passes the tag, device id and player
 * through Construct, and then parents it. Start wires the buttons, most of which are optional and
 * skipped when unassigned, and fills the version label. Mute presses toggle the global setting and
 * redraw both mute sprites from it. Closing goes through the attached Screen and then the OnClose
 * callback. When no FPSCounter is in the scene, the version label becomes a hidden button that
 * opens a web page on its tenth tap.
 */
using UnityEngine;
using System;


namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class SettingsScreen : MonoBehaviour, ISettingsScreen
    {
        public tk2dUIItem muteButton;
        public tk2dUIItem toggleMuteButton;
        public tk2dUIItem paytableButton;
        public tk2dUIItem supportButton;
        public tk2dUIItem closeButton;

        public tk2dUIItem moreCoinsButton;

        public delegate void MoreCoinsPressed();
        /// <summary>
        /// Raised by onMoreCoinsClick without a null check, so a handler must be subscribed
        /// whenever moreCoinsButton is assigned.
        /// </summary>
        public event MoreCoinsPressed onMoreCoins;

        public Action OnClose;
        public tk2dTextMesh versionLabel;

        public GameObject FBButtonObject;

        public GameObject freeCoinsPromotionScreenPrefab;

        private Screen screen;
        private string res_tag;
        private string device_id;
        private IPlayer player;
        /// <summary>
        /// Counts taps on the version label. It keeps counting past 10, but only the tenth tap
        /// acts.
        /// </summary>
        private int totalClicks = 0;

        /// <summary>
        /// Builds the lobby settings variant; CreateLobbySettings differs only in the prefab path.
        /// </summary>
        public static ISettingsScreen Create(string resourceRequestTag, string device_id, GameObject parent, IPlayer player)
        {
            return Create("Lobby/SettingsScreen", resourceRequestTag, device_id, parent, player);
        }
        public static ISettingsScreen CreateLobbySettings(string resourceRequestTag, string device_id, GameObject parent, IPlayer player)
        {
            return Create("Bonanza/Lobby/SettingsScreen", resourceRequestTag, device_id, parent, player);
        }
        private static ISettingsScreen Create(string prefabName, string resourceRequestTag, string device_id, GameObject parent, IPlayer player)
        {
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab(prefabName, resourceRequestTag);
            GameObject screen = GameObject.Instantiate(prefab);
            // The component is looked up through the interface, so whichever ISettingsScreen
            // script sits on the prefab root is the one constructed.
            ISettingsScreen script = (ISettingsScreen)screen.GetComponent(typeof(ISettingsScreen));
            script.Construct(resourceRequestTag, device_id, player);
            // The parent is set after Construct; the Screen's own Start then pushes it, keeping its
            // world x and y.
            screen.transform.parent = parent.transform;
            return script;
        }

        public void Construct(string resourceRequestTag, string device_id, IPlayer player)
        {
            this.device_id = device_id;
            this.res_tag = resourceRequestTag;
            this.player = player;
        }


        void Start()
        {
            screen = GetComponent<Screen>();

            // These buttons are optional per prefab. The support and close buttons are wired
            // without a check, so they must be assigned.
            if (muteButton != null)
            {
                muteButton.OnClick += onMute;
            }

            if (toggleMuteButton != null)
            {
                toggleMuteButton.OnClick += onMute;
            }

            if (moreCoinsButton != null)
            {
                moreCoinsButton.OnClick += onMoreCoinsClick;
            }

            supportButton.OnClick += OpenSupport;

            if (FBButtonObject != null)
            {
                tk2dUIItem FBButton = FBButtonObject.GetComponent<tk2dUIItem>();
                FBButton.OnClick += onFBButtonPress;
            }

            if (paytableButton != null)
            {
                paytableButton.OnClick += onPaytable;
            }
            closeButton.OnClick += onClose;

            setCorrectMuteImage();

            string versionLabelTxt = LocalizationManager.sharedManager.GetTextValue("SETTINGS_LABEL_VERSION");

            // The label shows the localized prefix, a space, and then the app version.
            versionLabel.text = versionLabelTxt + " " + GameConfig.data.APP_VERSION;

            // adding a counter to the version number
            FPSCounter tmpFPSCounter = FindObjectOfType<FPSCounter>();
            if (tmpFPSCounter == null)
            {
                // Commit rebuilds the text mesh first. The BoxCollider added next, which Unity
                // fits to the current renderer bounds, then covers the new text.
                versionLabel.Commit();
                tk2dUIItem tmpVersionButton = versionLabel.gameObject.AddComponent<tk2dUIItem>();
                versionLabel.gameObject.AddComponent<BoxCollider>();
                tmpVersionButton.OnClick += versionCounter;
            }
        }

        private void onFBButtonPress()
        {
            FacebookManager.instance.logout();
        }

        private void onMute()
        {
            GameSettingsManager.sharedManager().toggleMute();

            // all the sound buttons will play the default clip except the toggle button, which will play the off clip
            if (GameSettingsManager.sharedManager().getMuteSetting() == false)
            {
                // Reads toggleMuteButton even when the press came from muteButton, so it must be
                // assigned whenever onMute can fire.
                tk2dUIAudioManager.Instance.Play(toggleMuteButton.GetComponent<tk2dUISoundItem>().clickButtonSound);
            }

            setCorrectMuteImage();
        }

        void setCorrectMuteImage()
        {
            tk2dSprite muteSprite = muteButton != null ? muteButton.GetComponentInChildren<tk2dSprite>() : null;
            tk2dSprite toggleMuteSprite = toggleMuteButton != null ? toggleMuteButton.GetComponentInChildren<tk2dSprite>() : null;

            // The plain mute button shows the action it offers (unmute_btn while muted, mute_btn
            // while sound is on). The toggle shows the current state.
            if (GameSettingsManager.sharedManager().getMuteSetting() == true)
            {
                if (muteSprite != null)
                {
                    muteSprite.spriteId = muteSprite.GetSpriteIdByName("unmute_btn");
                }

                if (toggleMuteSprite != null)
                {
                    toggleMuteSprite.spriteId = toggleMuteSprite.GetSpriteIdByName("btn_setting_sound_mute");
                }
            }
            else
            {
                if (muteSprite != null)
                {
                    muteSprite.spriteId = muteSprite.GetSpriteIdByName("mute_btn");
                }

                if (toggleMuteSprite != null)
                {
                    toggleMuteSprite.spriteId = toggleMuteSprite.GetSpriteIdByName("btn_setting_sound_on");
                }
            }
        }

        void OpenSupport()
        {
            // The contact form gets the same resource tag and is filled from the player before it
            // is shown.
            GameObject contactUsScreenPrefab = ResourceManager.sharedManager.LoadPrefab("Lobby/ContactUsScreen", res_tag);
            GameObject screen = GameObject.Instantiate(contactUsScreenPrefab);
            MelriRia.ContactUsScreen script = screen.GetComponent<MelriRia.ContactUsScreen>();
            script.resourceTag = res_tag;
            script.setSupportFormData(player);

            AnalyticsManager.sharedManager().reportEvent("contact_us", null);
        }

        void onPaytable()
        {
            GameObject paytablePrefab = ResourceManager.sharedManager.LoadPrefab("Global/PaytablePage", res_tag);
            GameObject.Instantiate(paytablePrefab);
            AnalyticsManager.sharedManager().reportEvent("paytable", null);
        }

        public void onClose()
        {
            // Close may destroy this object, but Unity destroys objects at the end of the frame,
            // so the callback below still runs.
            screen.Close();
            if (OnClose != null)
            {
                OnClose();
            }
        }

        void onMoreCoinsClick()
        {
            onMoreCoins();
        }


        void OnDestroy()
        {
            // Drops the references to buttons, the label and the close callback when this object
            // is destroyed.
            moreCoinsButton = null;

            muteButton = null;
            toggleMuteButton = null;
            paytableButton = null;
            supportButton = null;
            closeButton = null;

            versionLabel = null;
            FBButtonObject = null;

            OnClose = null;

            closeButton = null;
        }

        /// <summary>
        /// Write-only: assigning it replaces any existing OnClose callback instead of adding to it.
        /// </summary>
        public System.Action OnCloseAction
        {
            set
            {
                OnClose = value;
            }
        }

        void Update()
        {
        }

        private void versionCounter()
        {
            totalClicks++;
            // The equality check means only the tenth tap opens the page; later taps do nothing.
            if (totalClicks == 10)
            {
                // Loaded without a resource tag, unlike the other prefabs here.
                GameObject webpage = ResourceManager.sharedManager.LoadPrefab("Lobby/WebPage");
                GameObject.Instantiate(webpage);
            }
        }

    }
}
