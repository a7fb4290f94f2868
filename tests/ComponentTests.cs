/*
 * Builds single game components by hand on an inactive root, wires their fields, then activates
 * the root so each component starts with its references in place. Each fact then drives one
 * component through presses, calls and simulated time: a row of clouds, a background sprite
 * changer, a pulsing vine material and a coin pack button. Make and Add come from Prefabs through
 * the static import, and Host advances the engine's clock.
 */
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static Prefabs;

public class ComponentTests : GameTest
{
    [Fact]
    public void ACloudRowTakesOnePickUntilEnabledAgain()
    {
        // Make's false leaves the root inactive, so every cloud and its button, text and mark
        // exist before the row and clouds wake up on SetActive(true) below.
        GameObject root = Make("CloudRow", null, false);
        CloudRow row = root.AddComponent<CloudRow>();
        Cloud[] clouds = Enumerable.Range(0, 3).Select(i =>
        {
            Cloud cloud = Add<Cloud>("cloud" + i, root);
            cloud.button = cloud.gameObject.AddComponent<tk2dUIItem>();
            cloud.winText = Add<tk2dTextMesh>("win", cloud.gameObject);
            cloud.selectedMark = Make("mark", cloud.gameObject, false);
            return cloud;
        }).ToArray();
        root.SetActive(true);
        int picks = 0;
        row.onCloudSelect += r => { Assert.Same(row, r); picks++; };

        // This first press is the one counted: picks becomes 1 and clouds[1] is selected.
        // Display(250) then writes only into that cloud's text, and the two later presses are
        // ignored, which is why the count stays at 1.
        clouds[1].button.Press();
        row.Display(250);
        clouds[0].button.Press();
        clouds[1].button.Press();
        Assert.Equal(1, picks);
        Assert.Same(clouds[1], row.GetSelectedCloud());
        // The unpicked clouds keep empty win texts, so Display touches only the selected cloud.
        Assert.Equal(new[] { "", "250", "" }, clouds.Select(c => c.winText.text));

        // Enable reopens the row; the next press counts again, raising picks to 2 and moving the
        // selection to clouds[2].
        row.Enable();
        clouds[2].button.Press();
        Assert.Equal(2, picks);
        Assert.Same(clouds[2], row.GetSelectedCloud());

        // ShowSelected switches the mark on every cloud, not only on the picked one.
        row.ShowSelected(true);
        Assert.All(clouds, c => Assert.True(c.selectedMark.activeSelf));
        row.ShowSelected(false);
        Assert.All(clouds, c => Assert.False(c.selectedMark.activeSelf));
    }

    [Fact]
    public void TheFreeSpinBackgroundChangesAndRestores()
    {
        GameObject root = Make("Background", null, false);
        LuckyLeprechaunFreeSpinBackgroundChanger changer = root.AddComponent<LuckyLeprechaunFreeSpinBackgroundChanger>();
        // Each of the four renderers gets its own default sprite, kept in defaults so the restore
        // can be checked against the exact objects.
        SpriteRenderer[] renderers = new[] { 52113, 52130, 52147, 52182 }.Select(n => Add<SpriteRenderer>(A.j.wg(n), root)).ToArray();
        Sprite[] defaults = renderers.Select(r => r.sprite = new Sprite()).ToArray();
        changer.backgroundImageToPut = new Sprite();
        changer.reelsBackgroundToPut = new Sprite();
        changer.lineIndicatorToPut = new Sprite();
        root.SetActive(true);

        // The calls go through the IBackgroundChanger interface, so it is the interface's members
        // that are exercised.
        IBackgroundChanger background = changer;
        background.ChangeBackground();
        // The third and fourth renderers both receive lineIndicatorToPut.
        Assert.Equal(new[] { changer.backgroundImageToPut, changer.reelsBackgroundToPut, changer.lineIndicatorToPut, changer.lineIndicatorToPut }, renderers.Select(r => r.sprite));
        background.RestoreBackground();
        // On restore the fourth renderer receives the third renderer's default, not the sprite it
        // started with.
        Assert.Equal(new[] { defaults[0], defaults[1], defaults[2], defaults[2] }, renderers.Select(r => r.sprite));
    }

    [Fact]
    public void TheVinePulsesFromAnimationTimeToZeroAndBack()
    {
        GameObject vine = Make("vine", null, false);
        Renderer renderer = vine.AddComponent<Renderer>();
        vine.AddComponent<CollectBonusVineAnimationControl>();
        vine.SetActive(true);
        // Step(0) runs one frame with no time passing; the material float starts at 6.
        Host.Step(0);
        Assert.Equal(6, renderer.material.GetFloat(A.j.wg(45450)), 3);
        // It falls from 6 to 0 over 3 seconds and climbs back to 3 in the next 1.5 seconds, a rate
        // of 2 per second each way.
        Host.Play(3);
        Assert.Equal(0, renderer.material.GetFloat(A.j.wg(45450)), 2);
        Host.Play(1.5f);
        Assert.Equal(3, renderer.material.GetFloat(A.j.wg(45450)), 2);
    }

    [Fact]
    public void ACoinPackButtonShowsItsPackAndSelection()
    {
        GameObject root = Make("CoinPack", null, false);
        CoinPackButton button = root.AddComponent<CoinPackButton>();
        tk2dTextMesh[] texts = Enumerable.Range(0, 4).Select(i => Add<tk2dTextMesh>("text" + i, root)).ToArray();
        button.coinAmountText = texts[0];
        button.percentText = texts[1];
        button.totalCoinsText = texts[2];
        button.priceText = texts[3];
        button.selector = Make("selector", root, false);
        root.SetActive(true);

        // Each setter copies its strings into the matching text mesh unchanged, and setIsSelected
        // only toggles the selector object.
        button.setDisplay("10,000", "+20%", "12,000", "$4.99");
        button.setCoinPackID("pack_2");
        button.setIsSelected(true);
        Assert.Equal(new[] { "10,000", "+20%", "12,000", "$4.99" }, texts.Select(t => t.text));
        Assert.Equal("pack_2", button.coinPackID);
        Assert.True(button.selector.activeSelf);
        button.setIsSelected(false);
        Assert.False(button.selector.activeSelf);
    }
}
