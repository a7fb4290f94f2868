/*
 * Instantiates the daily bonus prefab, constructs it with a player and a lobby, and checks the day
 * amounts, the highlighted day, the friend slots and the totals it shows. It then presses invite
 * and collect to check Facebook requests, the paid balance and that the screen closes once.
 */
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static Prefabs;
using Object = UnityEngine.Object;

public class DailyBonusTests : GameTest
{
    /// <summary>
    /// Every call instantiates a fresh copy of the prefab.
    /// </summary>
    private static BonanzaDailyBonus Build()
    {
        return Object.Instantiate(Prefabs.DailyBonus).GetComponent<BonanzaDailyBonus>();
    }

    /// <summary>
    /// Login state is set through the manager's own login and logout with empty callbacks, then the
    /// friend list is replaced outright.
    /// </summary>
    private static void SignedInWithFriends(bool signedIn, params string[] friends)
    {
        if (signedIn) FacebookManager.instance.login(null, null, () => { }, () => { });
        else FacebookManager.instance.logout();
        FacebookManager.instance.friends = friends.ToList();
    }

    [Fact]
    public void DailyBonusPaysTheStreakDayTimesFriendsAndCollects()
    {
        // The third Player argument serves as the streak day: with 3, the third box is selected
        // and today pays 300. Two friends double it to 600, and collecting adds that to the 1000
        // balance for 1600.
        SignedInWithFriends(false, "Ann", "Bob");
        Player player = new Player("p1", 1000, 3);
        LobbyGUI lobby = Add<LobbyGUI>("lobby", null);
        lobby.balanceText = Add<tk2dTextMesh>("balance", null);
        BonanzaDailyBonus bonus = Build();
        IDailyBonus dailyBonus = bonus;
        dailyBonus.Construct(player, lobby);
        int closed = 0;
        dailyBonus.Show(() => closed++);
        Host.Step();

        Assert.Equal(new[] { "100", "200", "300", "400", "500" }, bonus.daysAmountTexts.Select(t => t.text));
        Assert.Equal(new[] { false, false, true, false, false }, bonus.selectionBoxes.Select(b => b.activeSelf));
        int blue = bonus.friends[0].GetSpriteIdByName("friend_blue");
        // Only the first two friend slots turn blue, one for each friend.
        Assert.Equal(new[] { true, true, false, false, false }, bonus.friends.Select(f => f.spriteId == blue));
        Assert.Equal("300", bonus.todayText.text);
        Assert.Equal("600", bonus.totalText.text);

        int requests = FacebookManager.instance.appRequestsSent;
        // Pressing invite while signed out signs in and sends one request; each further press
        // sends one more.
        bonus.inviteButton.Press();
        Assert.True(FacebookManager.instance.isLoggedIn());
        Assert.Equal(requests + 1, FacebookManager.instance.appRequestsSent);
        bonus.inviteButton.Press();
        Assert.Equal(requests + 2, FacebookManager.instance.appRequestsSent);

        // Collect pays, updates the lobby text with a thousands separator, calls the close action
        // once and destroys the screen by the next frame.
        bonus.collectButton.Press();
        Host.Step();
        Assert.Equal(1600, player.getBalance());
        Assert.Equal("1,600", lobby.balanceText.text);
        Assert.True(bonus == null);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void ALongStreakIsPaidAsTheLastDayAndOneFriendMultipliesNothing()
    {
        // A streak of 9 is paid as the fifth and last day, 500; with no friends or with one friend
        // the total stays 500, so only two or more friends multiply.
        foreach (string[] friends in new[] { new string[0], new[] { "Ann" } })
        {
            SignedInWithFriends(true, friends);
            BonanzaDailyBonus bonus = Build();
            bonus.Construct(new Player("p2", 0, 9), Add<LobbyGUI>("lobby", null));
            Assert.True(bonus.selectionBoxes[4].activeSelf);
            Assert.Equal("500", bonus.todayText.text);
            Assert.Equal("500", bonus.totalText.text);
        }
    }
}
