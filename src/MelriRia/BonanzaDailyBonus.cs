/*
 * Daily bonus popup: it highlights the player's current streak day, shows that day's coin amount,
 * multiplies it by the number of Facebook friends found, and credits the result when Collect is
 * tapped. Construct reads the streak, asks Facebook for friend details and fills the texts. The
 * Facebook callback getFBDetails may arrive later and then recomputes today's amount and the
 * total. realDaysAmount is the shared result: setTotal writes it and Collect pays it out.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class BonanzaDailyBonus : MonoBehaviour, IDailyBonus
    {
        private AbstractLobbyGUI lobbyGui;
        Player player;

        public string grayFriend;
        public string blueFriend;

        public tk2dUIItem collectButton;
        public tk2dUIItem inviteButton;

        public SpriteRenderer background;

        public SpriteRenderer dayNames;


        public GameObject[] selectionBoxes;
        public tk2dSprite[] friends;
        public TMPro.TextMeshPro todayText;
        public TMPro.TextMeshPro totalText;


        public TMPro.TextMeshPro[] daysAmountTexts;
        private float realDaysAmount;
        private float todayAmount;
        private float friendsAmount;        
        public float[] daysAmounts;
        public AudioClip m_collectSound;
        
        /// <summary>
        /// Streak length, clamped in Construct to daysAmounts.Length. It is used as a 1-based day,
        /// so index concurrentDays - 1 is today.
        /// </summary>
        int concurrentDays;
        Screen screen;
        System.Action onScreenClose;

        System.Action fbLoginCompleteSuccesfully;

        System.Action fbLoginFailed;

        string resourceRequestTag;
        BIG_WIN_TYPE bigWinType;

        float winAmount;





        void Start()
        {
            screen = GetComponent<Screen>();

            // Handlers run in subscription order, so the balance is credited before the screen
            // starts closing.
            collectButton.OnClick += Collect;
            collectButton.OnClick += onClose;
            inviteButton.OnClick += Invite;

            // Used by Invite when a login is needed: after a successful login, the app request
            // dialog is sent.
            fbLoginCompleteSuccesfully = () =>
            {
                FacebookManager.instance.sendAppRequests();
            };

            fbLoginFailed = () =>
            {
                Debug.Log("Player cancelled FB login process");
            };
        }

        public void Construct(Player player, AbstractLobbyGUI lobbyGui)
        {
            this.lobbyGui = lobbyGui;
            this.player = player;

            concurrentDays = player.getConcurrentDaysPlayed();


            // A streak longer than the table stays on the last day: 9 days with 7 amounts gives 7,
            // so today is daysAmounts[6]. The streak is expected to be at least 1, because
            // setToday reads index concurrentDays - 1.
            if (concurrentDays > daysAmounts.Length)
            {
                concurrentDays = daysAmounts.Length;
            }

            // The callback can fire after the steps below. When it does, it redoes today's amount
            // and the total with the friend count.
            FacebookManager.instance.getFacebookDetails(player, getFBDetails);
            setSelectionBox();
            setTextForAmounts();
            setToday();
            setTotal();


            Show(onScreenClose);
        }

        private void Collect()
        {
            if (m_collectSound != null)
            {
                SoundManager.sharedManager().playEffect(m_collectSound);
            }
            // The float total is truncated when converted to long. The lobby balance text is then
            // refreshed from the player.
            player.addBalance((long)realDaysAmount);
            lobbyGui.setBalance(player.getBalance());
        }

        private void Invite()
        {
            if (FacebookManager.instance.isLoggedIn())
            {
                FacebookManager.instance.sendAppRequests();
            }
            else
            {
                // Not logged in: the player is asked to log in with publish permission, and
                // sending the requests waits for the success callback.
                List<string> publish_permissions = new List<string>();
                publish_permissions.Add("publish_actions");
                FacebookManager.instance.login(player, publish_permissions, fbLoginCompleteSuccesfully, fbLoginFailed);
            }
            setTotal();
        }

        private void getFBDetails(string result)
        {

            // The friend count comes from friends.data when it is an array. If any field is
            // missing, friendsAmount keeps its previous value, which is 0 at first.
            JSONObject FBobject = new JSONObject(result);

            if (FBobject != null)
            {
                if (FBobject.HasField("friends"))
                {
                    JSONObject friendsJson = FBobject.GetField("friends");
                    if (friendsJson.HasField("data"))
                    {
                        
                        JSONObject friendsData = friendsJson.GetField("data");

                        if (friendsData != null)
                        {
                            if (friendsData.IsArray)
                            {
                                if (friendsData.Count > 0)
                                {
                                    friendsAmount = friendsData.Count;
                                }
                                else
                                {
                                    friendsAmount = 0;
                                }
                                
                            }
                        }
                    }
                }
            }
            setFriendsColor();
            setToday();
            setTotal();
        }

        public void Show(System.Action onScreenClose)
        {
            this.onScreenClose = onScreenClose;
        }

        private void setTextForAmounts()
        {
            for (int i = 0; i < daysAmounts.Length; i++)
            {
                // Assumes daysAmountTexts is at least as long as daysAmounts.
                daysAmountTexts[i].text = daysAmounts[i].ToString();
            }
        }

        private void setSelectionBox()
        {
            for (int i = 0; i < selectionBoxes.Length; i++)
            {
                // Only the box at today's index is switched on; every other box is switched off.
                if ((i) == (concurrentDays - 1))
                {
                    selectionBoxes[i].SetActive(true);
                }
                else
                {
                    selectionBoxes[i].SetActive(false);
                }
            }
        }

        private void setToday()
        {
            todayAmount = daysAmounts[(concurrentDays - 1)];
            todayText.text = todayAmount.ToString();
        }

        private void setTotal()
        {
            float amountMultiplier = 1;
            // Friends multiply the amount only when there is more than one: 0 or 1 friend pays
            // today's amount, while 3 friends on a 500 day give 1500.
            if (friendsAmount > 1)
            {
                amountMultiplier = friendsAmount;
            }
            realDaysAmount = todayAmount * amountMultiplier;
            totalText.text = realDaysAmount.ToString();
        }

        private void setFriendsColor()
        {
            // Recolours up to friendsAmount icons, capped at the array length. Icons beyond that
            // keep their current sprite.
            for (int i = 0; i < friendsAmount && i < friends.Length; i++)
            {
                friends[i].SetSprite(blueFriend);
            }
        }

        void onClose()
        {
            // The stored callback is null-checked here, since Show may never have been given one.
            screen.Close(delegate
                {
                    if (onScreenClose != null)
                    {
                        onScreenClose();
                    }
                });
        }

        void Update()
        {
        }
    }
}
