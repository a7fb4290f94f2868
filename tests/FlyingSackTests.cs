using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class FlyingSackTests : GameTest
{
    private readonly List<GameObject> coins = new List<GameObject>();
    private readonly List<string> closings = new List<string>();
    private readonly AudioClip coinFalls = new AudioClip();

    public FlyingSackTests()
    {
        Host.PutResource("CoinFalls", coinFalls);
    }

    private BonanzaFlyingSack Fly(long coinAmount)
    {
        GameObject root = Make("FlyingSack", null, false);
        BonanzaFlyingSack sack = root.AddComponent<BonanzaFlyingSack>();
        sack.m_SackObject = Make("sack", root);
        GameObject body = Make("body", sack.m_SackObject);
        body.AddComponent<Animator>();
        body.AddComponent<tk2dUIItem>();
        sack.scoreTextObj = Add<TextMeshProComponent>("score", root).gameObject;
        sack.coinPrefab = Host.Prefab("coin", () =>
        {
            coins.Add(Make("coin"));
            return coins.Last();
        });
        sack.particlesObj = Add<ParticleSystemComponent>("particles", root).gameObject;
        sack.particlesObj.GetComponent<ParticleSystem>().Play();
        sack.sackPath = Add<GoDummyPath>("path", root);
        sack.sackPath.nodes = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(2000, 0, 0) };
        sack.m_instructionsScreen = Make("instructions", root);
        root.SetActive(true);

        IFlyingSackScreen screen = sack;
        screen.setInitialCoinAmount(coinAmount, 10);
        screen.informAboutCoinTargetPosition(new Vector3(500, 800, 0));
        screen.setOnClosedAction((amount, pressed) => closings.Add(amount + " " + pressed));
        screen.StartMoving();
        return sack;
    }

    [Fact]
    public void ATappedSackStopsShowsTheWinAndSendsCoinsBeforeClosing()
    {
        BonanzaFlyingSack sack = Fly(500);
        Host.Play(0.2f);
        Assert.True(sack.m_instructionsScreen.activeSelf);
        Assert.Equal(0, sack.m_SackObject.transform.position.x);
        Host.Play(1);
        Assert.InRange(sack.m_SackObject.transform.position.x, 950, 1050);

        tk2dUIItem button = sack.m_SackObject.GetComponentInChildren<tk2dUIItem>();
        button.Press();
        Vector3 stop = sack.m_SackObject.transform.position;
        TMPro.TextMeshPro score = sack.scoreTextObj.GetComponent<TMPro.TextMeshPro>();
        Assert.Equal("WIN 500", score.text);
        Assert.Equal(stop.y, sack.scoreTextObj.transform.position.y);
        Assert.False(sack.particlesObj.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(sack.m_instructionsScreen.activeSelf);

        Host.Play(1);
        button.Press();
        Assert.Equal(stop, sack.m_SackObject.transform.position);
        Assert.InRange(sack.scoreTextObj.transform.position.y, stop.y + 10, stop.y + 99);
        Assert.InRange(score.color.a, 0.1f, 0.9f);
        Assert.InRange(coins.Count, 9, 11);
        Assert.Empty(closings);

        Host.Play(1.3f);
        Assert.Equal(20, coins.Count);
        Assert.True(coins.All(coin => coin == null));
        Assert.Equal(20, SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Count(s => s.clip == coinFalls));
        Assert.Equal(new[] { "500 True" }, closings);
        Assert.True(sack == null);
    }

    [Fact]
    public void AMissedSackClosesWithNothingAndTheInstructionsShowOnce()
    {
        BonanzaFlyingSack first = Fly(500);
        Host.Play(2.1f);
        Assert.Empty(closings);
        Assert.True(first.m_instructionsScreen.activeSelf);
        Host.Play(0.2f);
        Assert.Equal(new[] { "0 False" }, closings);
        Assert.True(first == null);
        Assert.Empty(coins);

        Assert.False(Fly(500).m_instructionsScreen.activeSelf);
    }
}
