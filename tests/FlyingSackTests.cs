/*
 * Flies a sack prefab toward a coin target and drives it with simulated time and taps. It checks
 * that the sack sets off after a short pause, stops where it is tapped, shows its win, releases
 * coins with sounds and then closes. A sack that is never tapped closes with nothing, and the
 * instructions appear only for the first sack.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FlyingSackTests : GameTest
{
    /// <summary>
    /// Each close is recorded as "amount pressed", so a single string checks both values passed to
    /// the close action.
    /// </summary>
    private readonly List<string> closings = new List<string>();

    /// <summary>
    /// Prefabs.made keeps every object built, destroyed ones included, so counts stay valid after
    /// coins are gone and those coins compare equal to null.
    /// </summary>
    private IEnumerable<GameObject> Coins()
    {
        return Prefabs.made.Where(made => made.name == "Coin");
    }

    /// <summary>
    /// The setup calls must come before StartMoving, which launches the flight.
    /// </summary>
    private BonanzaFlyingSack Fly(long coinAmount)
    {
        BonanzaFlyingSack sack = Object.Instantiate(Prefabs.FlyingSack).GetComponent<BonanzaFlyingSack>();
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
        // After 0.2 seconds the instructions are showing and the sack is still at x 0; a second
        // later it is near x 1000.
        Host.Play(0.2f);
        Assert.True(sack.m_instructionsScreen.activeSelf);
        Assert.Equal(0, sack.m_SackObject.transform.position.x);
        Host.Play(1);
        Assert.InRange(sack.m_SackObject.transform.position.x, 950, 1050);

        tk2dUIItem button = sack.m_SackObject.GetComponentInChildren<tk2dUIItem>();
        // A tap freezes the sack, places "WIN 500" at its height, hides the instructions and
        // leaves the particles stopped.
        button.Press();
        Vector3 stop = sack.m_SackObject.transform.position;
        TMPro.TextMeshPro score = sack.scoreTextObj.GetComponent<TMPro.TextMeshPro>();
        Assert.Equal("WIN 500", score.text);
        Assert.Equal(stop.y, sack.scoreTextObj.transform.position.y);
        Assert.False(sack.particlesObj.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(sack.m_instructionsScreen.activeSelf);

        // A second tap while the win plays changes nothing. By then the text has risen by 10 to 99
        // and half faded, about half of the coins have been made, and nothing has closed yet.
        Host.Play(1);
        button.Press();
        Assert.Equal(stop, sack.m_SackObject.transform.position);
        Assert.InRange(sack.scoreTextObj.transform.position.y, stop.y + 10, stop.y + 99);
        Assert.InRange(score.color.a, 0.1f, 0.9f);
        Assert.InRange(Coins().Count(), 9, 11);
        Assert.Empty(closings);

        // After another 1.3 seconds all 20 coins have been made and destroyed, each with its own
        // fall sound. The sack closes once, reporting the amount and true, and is destroyed.
        Host.Play(1.3f);
        Assert.Equal(20, Coins().Count());
        Assert.True(Coins().All(coin => coin == null));
        Assert.Equal(20, SoundManager.sharedManager().GetComponentsInChildren<AudioSource>().Count(s => s.clip == Prefabs.coinFallsSound));
        Assert.Equal(new[] { "500 True" }, closings);
        Assert.True(sack == null);
    }

    [Fact]
    public void ASackTappedBeforeItSetsOffStaysAndPays()
    {
        // A tap on the first frame keeps the sack at x 0 and still pays the full amount.
        BonanzaFlyingSack sack = Fly(500);
        Host.Step();
        sack.m_SackObject.GetComponentInChildren<tk2dUIItem>().Press();
        Host.Play(1);
        Assert.Equal(0, sack.m_SackObject.transform.position.x);
        Host.Play(1.3f);
        Assert.Equal(new[] { "500 True" }, closings);
        Assert.True(sack == null);
    }

    [Fact]
    public void AMissedSackClosesWithNothingAndTheInstructionsShowOnce()
    {
        // Untapped, it is still open at 2.1 seconds; by 2.3 it closes with "0 False" and no coins.
        BonanzaFlyingSack first = Fly(500);
        Host.Play(2.1f);
        Assert.Empty(closings);
        Assert.True(first.m_instructionsScreen.activeSelf);
        Host.Play(0.2f);
        Assert.Equal(new[] { "0 False" }, closings);
        Assert.True(first == null);
        Assert.Empty(Coins());

        // The instructions stay hidden for the second sack, because the first one has already
        // shown them.
        Assert.False(Fly(500).m_instructionsScreen.activeSelf);
    }
}
