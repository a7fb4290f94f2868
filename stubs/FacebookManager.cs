// Stand-in for the Facebook sign-in service: one local account whose friends the host sets;
// nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class FacebookManager
{
    public static readonly FacebookManager instance = new FacebookManager();

    private bool loggedIn;

    // The stand-in account's friends, set by the host.
    public List<string> friends = new List<string>();

    public int appRequestsSent { get; private set; }

    public bool isLoggedIn()
    {
        return loggedIn;
    }

    public void login(Player player, List<string> permissions, Action onSuccess, Action onFailure)
    {
        loggedIn = true;
        onSuccess();
    }

    public void logout()
    {
        loggedIn = false;
    }

    public void sendAppRequests()
    {
        appRequestsSent++;
    }

    public void getFacebookDetails(Player player, Action<string> callback)
    {
        callback(JsonSerializer.Serialize(new { friends = new { data = friends.Select(name => new { name }) } }));
    }
}
