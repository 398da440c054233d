/*
 * Tests for the ad and message layer: the RenbeDorMain single instance, the full-screen and mini
 * ad panels, the popup message, the sliding notification and the more-games list that GetAds
 * fetches. Each test moves time with Host.Frame or Host.Run and then checks what GUIHost.Drawn
 * recorded for that frame and what lines Host.Log gathered, where an opened link shows as "OpenURL
 * " plus the link. The Blank image is expected to load as a texture 4 pixels wide, and
 * SocialTests.Tap picks a drawn control by index.
 */
using System.Linq;
using System.Reflection;
using RenbeDor;
using UnityEngine;
using Xunit;

public class AdsTests
{
    const string Blank = "http://moregames.example/blank.png", Link = "http://moregames.example/game1";

    public AdsTests()
    {
        // xUnit builds a new AdsTests for every test, so this reset runs before each one and no
        // panel, log line or drawn rect carries over between tests.
        Host.Reset();
    }

    [Fact]
    public void RenbeDorMainIsOneInstanceThatActivatesFacebookMeasuresAndShows()
    {
        RenbeDorMain main = RenbeDorMain.Instance;
        Assert.Same(main, RenbeDorMain.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(RenbeDorMain)));
        // Getting the instance must log exactly these three steps, in this order, before any frame
        // has run.
        Assert.Equal(new[] { "FB.Init", "FB.ActivateApp", "active facebook" }, Host.Log);
        Host.Frame();
        // The measured values are checked only after one frame; the screen here is 960 by 640, as
        // the full ad's rect below shows.
        Assert.Equal(2.25f, RenbeDorMain.ratio);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, RenbeDorContext.imei);
        Assert.Equal(Utils.GetSystemInfo(), RenbeDorContext.deviceInfo);
        Assert.Equal(640, RenbeDorContext.screenHeight);
        main.ShowFullAds(Blank, Link);
        main.ShowMessage("t", "m", Link);
        Assert.True(main.GetComponent<PanelFullAds>() && main.GetComponent<PanelPopupMessage>());
        main.Quit();
        Assert.Equal("Quit", Host.Log.Last());
    }

    [Fact]
    public void FullAdShowsItsImageClosesAndOpensItsLinkOnTap()
    {
        RenbeDorMain main = RenbeDorMain.Instance;
        main.ShowFullAds(Blank, Link);
        Host.Frame();
        Assert.Equal(new Rect(0, 0, 960, 640), GUIHost.Drawn[0].rect);
        Assert.Equal(4, GUIHost.Drawn[0].texture.width);
        // Tap 0 must close the ad without opening the link: the Assert.Single on the log further
        // down holds only because the later Tap(1) is the one that opened it.
        SocialTests.Tap(0);
        Assert.False(main.GetComponent<PanelFullAds>());
        main.ShowFullAds(Blank, Link);
        Host.Frame();
        SocialTests.Tap(1);
        Assert.False(main.GetComponent<PanelFullAds>());
        Assert.Single(Host.Log, "OpenURL " + Link);
        main.ShowFullAds(Blank, Link);
        // Escape is pressed before the panel's first frame, and that frame must still close it.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(main.GetComponent<PanelFullAds>());
    }

    [Fact]
    public void MiniAdDrawsAtItsPlaceOpensItsLinkAndIsRemoved()
    {
        RenbeDorMain main = RenbeDorMain.Instance;
        // The arguments are x, y, width and height, then the image and the link, as the rect
        // checked below shows.
        main.gameObject.AddComponent<PanelMiniAds>().ShowAds(10, 20, 100, 50, Blank, Link);
        Host.Frame();
        Assert.Equal(new Rect(10, 20, 100, 50), GUIHost.Drawn[0].rect);
        Assert.Equal(4, GUIHost.Drawn[0].texture.width);
        SocialTests.Tap(0);
        Assert.Equal("OpenURL " + Link, Host.Log.Last());
        main.HideMiniAds();
        Host.Frame();
        Assert.False(main.GetComponent<PanelMiniAds>());
    }

    [Fact]
    public void PopupShowsTitleAndTextOkOpensTheLinkCancelAndCloseClose()
    {
        // Host.Log is not cleared between passes, so button 1 (the only one expected to open the
        // link) comes last; had it come first, the Contains check would be true for 0 and 2 as
        // well.
        foreach (int button in new[] { 0, 2, 1 })
        {
            BF.ShowMessage("Title", "Text", Link);
            Host.Frame();
            Assert.Equal(new[] { "Title", "Text" }, GUIHost.Drawn.Where(d => d.kind == "label").Select(d => d.text));
            SocialTests.Tap(button);
            Assert.False(RenbeDorMain.Instance.GetComponent<PanelPopupMessage>());
            Assert.Equal(button == 1, Host.Log.Contains("OpenURL " + Link));
        }
    }

    [Theory]
    [InlineData("", 2)]
    [InlineData("ab", 2)]
    [InlineData("abc", 4)]
    public void PopupHasOkAndCancelOnlyForALinkOfThreeCharactersOrMore(string link, int buttons)
    {
        BF.ShowMessage("t", "m", link);
        Host.Frame();
        // With "" and "ab" only 2 buttons are drawn, and with "abc" 4, so the cut falls between
        // lengths 2 and 3.
        Assert.Equal(buttons, GUIHost.Drawn.Count(d => d.kind == "button"));
    }

    [Fact]
    public void NotificationSlidesInStaysSlidesOutAndRemovesItself()
    {
        BFNotification note = new GameObject().AddComponent<BFNotification>();
        note.SetParameters(2f, "Hi");
        // h = 640 * 2/3 * 2/8, about 106.7; each row is a run time and the expected y as a
        // multiple of h, checked to within 0.1.
        float h = 640 * 2 / 3f * 2 / 8;
        foreach (float[] step in new[] { new[] { 0.24f, -0.52f }, new[] { 0.76f, 0f }, new[] { 0.76f, -0.52f } })
        {
            // Host.Run adds up, so the rows are checked at 0.24 s, 1.0 s and 1.76 s after
            // SetParameters.
            Host.Run(step[0]);
            Assert.Equal(step[1] * h, GUIHost.Drawn.Single(d => d.text == "Hi").rect.y, 0.1);
        }
        // At 2.06 s in all the notification object is expected to be destroyed, which makes its
        // bool test false.
        Host.Run(0.3f);
        Assert.False(note);
    }

    /// <summary>
    /// With a list, serves it as few.txt from LocalServer and points the private _urlFileTXT field
    /// there by reflection; with null the default list is read. If that field is renamed, GetField
    /// returns null and SetValue throws. The 0.1 s run gives the fetch and the image load their
    /// frames.
    /// </summary>
    static GetAds StartGetAds(string list)
    {
        GameObject go = new GameObject();
        go.AddComponent<UITexture>();
        GetAds ads = go.AddComponent<GetAds>();
        if (list != null)
        {
            LocalServer.Extra["few.txt"] = list;
            typeof(GetAds).GetField("_urlFileTXT", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ads, "http://moregames.example/few.txt");
        }
        Host.Run(0.1f);
        return ads;
    }

    [Fact]
    public void MoreGamesShowARandomListedGameAndItemsShowIconNameAndLink()
    {
        GetAds ads = StartGetAds(null);
        // The default list holds three games, expected in this order.
        Assert.Equal(new[] { "Tank Battle", "Sky Racer", "Jungle Jump" }, ads.listGames.Select(m => m.nameGame));
        Assert.Equal(4, ads.GetComponent<UITexture>().mainTexture.width);
        ads.SendMessage("OnClick");
        // The game shown is picked at random, so any listed link counts as a pass.
        Assert.Contains(ads.listGames, m => Host.Log.Last() == "OpenURL " + m.linkGame);
        MoreGames game = ads.listGames[2];
        ItemMoreGame item = new GameObject().AddComponent<ItemMoreGame>();
        item.iconGame = item.gameObject.AddComponent<UITexture>();
        item.lblNameGame = item.gameObject.AddComponent<UILabel>();
        item.nameGame = game.nameGame;
        item.linkDownload = game.linkGame;
        item.SetIconGame(game.linkIcon);
        Host.Frame();
        Assert.Equal("Jungle Jump", item.lblNameGame.text);
        Assert.Equal(4, item.iconGame.mainTexture.width);
        item.SendMessage("OnClick");
        Assert.Equal("OpenURL http://moregames.example/game3", Host.Log.Last());
    }

    [Theory]
    [InlineData("a;b;c\nL;" + Blank + ";N;I;x\n", 1)]
    [InlineData("a;b;c\n\n", 0)]
    public void MoreGamesSkipLinesWithFewerThanFourFields(string list, int games)
    {
        GetAds ads = StartGetAds(list);
        Assert.Equal(games, ads.listGames.Count);
        // In the accepted line the first field is the link, the third the name and the fourth the
        // icon; the second and fifth fields are not among these.
        Assert.All(ads.listGames, m => Assert.Equal("L N I", m.linkGame + " " + m.nameGame + " " + m.linkIcon));
        // A line with three fields or an empty line must be skipped without any exception being
        // logged.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }
}
