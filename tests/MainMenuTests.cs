/*
 * Checks the main menu scene through player input: each test builds MainScene anew and taps screen
 * pixels that the default 1080x1920 screen maps onto the world boxes the example's Scenes built.
 * Results come from the objects' state and from the console lines the engine writes, counted by
 * Said.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// On 1080x1920 the view is 10 units high, so 192 pixels make a unit, and (924, 1728) is world
    /// (2, 4), the about button's centre.
    /// </summary>
    const string AboutButton = "tap 924 1728";

    public MainMenuTests() => Program.Open("MainScene");

    static GroupManager Manager => Get<GroupManager>("GroupManager");

    [Fact]
    public void BackgroundFillsTheViewAtItsParentsHeight()
    {
        Transform background = GameObject.Find("BG").transform;
        // The view is 10 by 5.625 units and the sprite is 10 by 20, so the expected scales are
        // 5.625 / 10 = 0.5625 and 10 / 20 = 0.5.
        Assert.Equal(0.5625f, background.localScale.x, 4);
        Assert.Equal(0.5f, background.localScale.y, 4);
        Assert.Equal(background.parent.position.y, background.position.y);
    }

    [Fact]
    public void TitleBarGoesOnTheTitleLayer()
    {
        Renderer title = Get<Renderer>("Title");
        Assert.Equal("TitleLayer", title.sortingLayerName);
        Assert.Equal(5, title.sortingOrder);
    }

    [Fact]
    public void AboutButtonDimsWhilePressedAndOpensTheAboutMenuOnceOnRelease()
    {
        SpriteRenderer button = Get<SpriteRenderer>("AboutButton");
        // mouseOnly leaves Input.touches empty while the mouse still goes down, so this press must
        // change nothing.
        Touch(924, 1728, TouchPhase.Began, mouseOnly: true);
        Touch(924, 1728, TouchPhase.Ended, mouseOnly: true);
        Assert.Equal(0, Said("alpha"));
        Assert.False(Shown("AboutMenu"));

        Touch(924, 1728, TouchPhase.Began);
        Assert.Equal(0.5f, button.color.a);
        Assert.False(Shown("AboutMenu"));
        Touch(924, 1728, TouchPhase.Ended);
        Assert.Equal(1f, button.color.a);
        Assert.True(Shown("AboutMenu"));
        Assert.Equal(1, Manager.SceneState);

        Do(AboutButton);
        Assert.Equal(1, Said("AboutMenu shown"));
        Assert.Equal(1, Manager.SceneState);
    }

    [Fact]
    public void BrandLinksOpenTheirOwnPagesOnly()
    {
        Do(AboutButton);
        string[] pages = { "facebook.com/sampleplay", "instagram.com/sampleplay", "youtube.com/channel", "//sampleplay.example/" };
        for (int i = 0; i < pages.Length; i++)
        {
            // Pixel x = 252 + 192 * i is world x = -1.5 + i, each link's centre, and each tap adds
            // one opened page.
            Do($"tap {252 + 192 * i} 960");
            Assert.Equal(i + 1, Said("URL opened"));
            Assert.Equal(1, Said(pages[i]));
        }

        // A bType beyond the four links opens nothing, so the count stays at 4.
        Get<AboutMenuControl>("Home").bType = 5;
        Do("tap 828 960");
        Assert.Equal(4, Said("URL opened"));
    }

    [Fact]
    public void APressedLinkIsRestoredAfterOneAndAHalfSeconds()
    {
        Do(AboutButton);
        SpriteRenderer link = Get<SpriteRenderer>("Home");
        Touch(828, 960, TouchPhase.Began);
        Do("wait 1.4");
        Assert.Equal(0.5f, link.color.a);
        Do("wait 0.2");
        Assert.Equal(1f, link.color.a);
        Assert.Equal(0, Said("URL opened"));
    }

    [Fact]
    public void BackOrEscapeLeavesTheAboutMenu()
    {
        Do(AboutButton, "tap 156 192");
        Assert.False(Shown("AboutMenu"));
        Assert.Equal(0, Manager.SceneState);

        Do(AboutButton);
        Assert.True(Shown("AboutMenu"));
        Do("key Escape");
        Assert.False(Shown("AboutMenu"));
        Assert.Equal(0, Manager.SceneState);
    }
}
