/*
 * Checks the sharing code and the settings defaults against a local HTTP server that runs before
 * any test. A module initializer finds the stubs/moregames folder above the test output, listens
 * on a free loopback port and makes it HttpClient's default proxy. Request paths resolve to stub
 * files, a test's own text, or 404. Tests then drive FBUtil, BF and the share overlay through Host
 * frames and GUIHost clicks and typing. They assert on the FB. lines in Host.Log, on drawn GUI
 * text and on components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using RenbeDor;
using UnityEngine;
using Xunit;

// Every test's WWW goes through this proxy on 127.0.0.1: files of stubs/moregames by the address's last
// segment, blank.png for ".../picture", a test's own text from Extra, else 404.
static class LocalServer
{
    /// <summary>
    /// Bodies keyed by file name; they are checked before the stub folder, so a test can add or
    /// replace a response.
    /// </summary>
    internal static readonly Dictionary<string, string> Extra = new Dictionary<string, string>();

    /// <summary>
    /// Runs once when the test assembly loads, before any test class is created.
    /// </summary>
    [ModuleInitializer]
    internal static void Start()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up from the output folder until a parent holds stubs/moregames.
        while (!Directory.Exists(Path.Combine(dir, "stubs", "moregames")))
            dir = Path.GetDirectoryName(dir);
        dir = Path.Combine(dir, "stubs", "moregames");
        // Port 0 lets the system choose a free port, read back from LocalEndpoint for the proxy
        // address.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(() =>
        {
            // Serves one connection at a time on a background thread, which does not keep the
            // process alive.
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    // A request sent through a proxy carries the full URL in its first line, so
                    // the path is parsed from that URL.
                    string path = new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath;
                    // Headers are read up to the blank line and ignored; request bodies are never
                    // read.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    string name = path.EndsWith("/picture") ? "blank.png" : Path.GetFileName(path), text;
                    byte[] body = Extra.TryGetValue(name, out text) ? Encoding.UTF8.GetBytes(text)
                        : File.Exists(Path.Combine(dir, name)) ? File.ReadAllBytes(Path.Combine(dir, name)) : null;
                    // Content-Length and Connection: close tell the client where the body ends; a
                    // missing file gets an empty 404.
                    stream.Write(Encoding.ASCII.GetBytes((body != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Length: " + (body ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body ?? new byte[0]);
                }
            }
        }) { IsBackground = true }.Start();
    }
}

public class SocialTests
{
    public SocialTests()
    {
        Host.Reset();
    }

    internal static void Tap(int button)
    {
        // Counts only button entries in draw order and clicks the centre of the chosen one.
        Rect r = GUIHost.Drawn.Where(d => d.kind == "button").ElementAt(button).rect;
        GUIHost.Click(r.x + r.width / 2, r.y + r.height / 2);
        Host.Frame();
    }

    static string[] Calls()
    {
        // Keeps just the first word of each FB. line, giving the order of calls.
        return Host.Log.Where(l => l.StartsWith("FB.")).Select(l => l.Split(' ')[0]).ToArray();
    }

    static FBUtil StartFBUtil()
    {
        // Instance is read only after a frame has run for the new component.
        new GameObject("fb").AddComponent<FBUtil>();
        Host.Frame();
        return FBUtil.Instance();
    }

    [Fact]
    public void FBUtilLogsInPostsToTheWallInvitesQueriesAndFillsTheProfilePhoto()
    {
        FBUtil fb = StartFBUtil();
        // Before login the API call yields an error response. PostWall then logs in first, as the
        // FB.Login in the call list shows.
        fb.CallFBAPI("me");
        Assert.StartsWith("Error Response:\n", fb.lastResponse);
        fb.PostWall();
        fb.InviteFriend();
        fb.CallFBAPI("me");
        Assert.Equal(new[] { "FB.Init", "FB.Init", "FB.API", "FB.Login", "FB.Feed", "FB.AppRequest", "FB.API" }, Calls());
        Assert.Contains("FB.Login email,publish_actions,user_photos -> user 10001", Host.Log);
        Assert.Contains(Host.Log, l => l.StartsWith("FB.AppRequest M"));
        Assert.Equal("10001", GameContext.USER_NAME);
        Assert.StartsWith("Success Response:\n{\"id\":\"10001\"", fb.lastResponse);
        Texture2D photo = new Texture2D(1, 1);
        // The photo request ends in /picture, so the server sends blank.png, which is 4 pixels
        // wide once loaded.
        fb.StartCoroutine(fb.GetUserProfilePhoto(photo));
        Host.Frame();
        Assert.Equal(4, photo.width);
    }

    [Fact]
    public void ScreenshotPostIsFollowedByAFeedOfThePhotoIdTakenFromTheAnswer()
    {
        FBUtil fb = StartFBUtil();
        fb.LoginFB();
        // The upload's answer carries photo id 10002, which is then fetched and used as the fbid
        // of the feed that follows.
        fb.StartCoroutine(fb.MakeScreenshot());
        Host.Frame();
        Assert.Contains("FB answer {\"id\":\"10002\",\"post_id\":\"10001_10002\"}", Host.Log);
        Assert.Contains("FB.API GET 10002", Host.Log);
        Assert.Contains(Host.Log, l => l.Contains("\"width\":960,\"height\":640,\"message\":\"test share photo\""));
        // The feed is the second-to-last log line.
        Assert.StartsWith("FB.Feed link=https://www.facebook.com/photo.php?fbid=10002 ", Host.Log[Host.Log.Count - 2]);
    }

    [Fact]
    public void BFSignsInBeforePostingThenInvitesSharesAndShows()
    {
        // Posted before Init. The log shows Init, then Login, then the feed, so the post waits for
        // sign-in.
        BF.FBPostFeed("msg", "name", "desc", "http://l", "http://p");
        bool ready = false;
        BF.Init(() => ready = true);
        BF.InviteFB();
        BF.LoginFB();
        Assert.True(ready);
        Assert.Equal(new[] { "FB.Init", "FB.Login", "FB.Feed", "FB.ActivateApp", "FB.AppRequest", "FB.Login" }, Calls());
        Assert.Contains("FB.Login publish_actions,user_friends,read_friendlists -> user 10001", Host.Log);
        Assert.Contains("FB.Feed link=http://l name=name caption=msg description=desc picture=http://p", Host.Log);
        Assert.Contains("FB.AppRequest " + FBUtilSettings.FriendSelectorTitle + ": " + FBUtilSettings.FriendSelectorMessage, Host.Log);
        BF.ShareFB();
        BF.ShowMessage("t", "m", "u");
        BF.ShowNotification(1, "note");
        // The notification text is logged at once and drawn on the next frame.
        Assert.Equal("note", Host.Log.Last());
        Host.Frame();
        Assert.Contains(GUIHost.Drawn, d => d.text == "note");
        Assert.True(RenbeDorMain.Instance.GetComponent<FBScript>() && RenbeDorMain.Instance.GetComponent<PanelPopupMessage>());
    }

    [Fact]
    public void ShareOverlayAsksForTextSendsTheScreenshotWithTheMessageAndCloses()
    {
        BF.ShareFB();
        // The short run lets the overlay draw its buttons before they are tapped.
        Host.Run(0.04f);
        // With no text typed, button 1 asks for some text instead of sending.
        Tap(1);
        Host.Frame();
        Assert.Contains(GUIHost.Drawn, d => d.text == "Please type something...");
        GUIHost.Type("hello");
        Tap(1);
        Assert.False(RenbeDorMain.Instance.GetComponent<FBScript>());
        // This photos call shows the typed message went with the 960x640 screenshot.
        FB.API("me/photos", Facebook.HttpMethod.GET, null);
        Assert.Contains("\"width\":960,\"height\":640,\"message\":\"hello\"", Host.Log.Last());
        BF.ShareFB();
        Host.Run(0.04f);
        // Button 0 closes the overlay without sending; Escape closes it as well.
        Tap(0);
        Assert.False(RenbeDorMain.Instance.GetComponent<FBScript>());
        BF.ShareFB();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(RenbeDorMain.Instance.GetComponent<FBScript>());
    }

    [Fact]
    public void SettingsHaveTheirDefaultsWithoutAnAsset()
    {
        Assert.True(FBUtilSettings.EnablePublishActions && FBUtilSettings.EnableUserFriends && FBUtilSettings.EnableReadFriendList);
        Assert.Equal("You have to write your invite title here", FBUtilSettings.FriendSelectorTitle);
        Assert.StartsWith("Clear this text", FBUtilSettings.FeedLink);
        Assert.Equal(string.Empty, RenbeDorSettings.ServerIP);
        Assert.NotNull(RenbeDorMain.Instance);
        Assert.Equal(0, RenbeDorContext.appId);
        Assert.Equal(RenbeDorContext.TYPE_LOGIN_IMEI, RenbeDorContext.type);
    }
}
