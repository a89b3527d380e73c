/*
 * Tests of the start-up resource upgrade. Each test starts an UpdateServer that maps request paths
 * to response bodies, then a GameSession from menu-ready preferences. It answers the update
 * prompt, waits for the menu, and checks three things: the saved settings, the bundle files under
 * the data directory, and the paths the server logged. The server must be created first, because
 * its constructor sets GAME_SERVER for the game started after it. Disposal runs in reverse order
 * and clears that variable. Missing or malformed entries in the map drive the failure cases.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The resource upgrade at start-up, against an update server that the test runs itself on
/// loopback (GAME_SERVER points the game's fixed server address at it).
/// </summary>
public class UpgradeTests
{
    static readonly string AtMenu = GameSession.MenuPrefs();

    /// <summary>
    /// The served version 2: the setting names version 2, and its release list under
    /// /Assetbundles/2 names /Scene/haibian_5. So the bundle is requested at /Assetbundles/2 +
    /// /Scene/haibian_5 + .assetbundle and, as the first test checks, saved as
    /// AssetBundles/Scene/haibian_5.assetbundle under the data directory.
    /// </summary>
    static readonly Dictionary<string, string> Version2 = new Dictionary<string, string>
    {
        { "/Assetbundles/ServerSetting.txt", "{\"resVersion\":2}" },
        { "/Assetbundles/2/ReleaseList.txt", "[\"/Scene/haibian_5\"]" },
        { "/Assetbundles/2/Scene/haibian_5.assetbundle", "{\"scene\":{\"name\":\"haibian_5\",\"children\":[]}}" },
    };

    [Fact]
    public void UpgradeFromTheServerSavesTheNewVersionAndItsBundle()
    {
        using (var server = new UpdateServer(Version2))
        using (var game = new GameSession(AtMenu))
        {
            // ScreensUntil returns all screen text seen up to the prompt, so the earlier check
            // message can be asserted from the same string.
            string seen = game.ScreensUntil("发现新版本是否更新?");
            Assert.Contains("检查更新..", seen);
            Assert.Contains("label Content: 发现新版本是否更新?", seen);
            game.Do("click UI_TipFrame_BtnYes");
            Assert.Contains("UI_Menu(Clone)", game.ScreensUntil("UI_Menu(Clone)"));

            Assert.Contains("\"resVersion\":2", game.DataText("GameSetting.txt"));
            string bundle = Path.Combine(game.DataDir, "AssetBundles", "Scene", "haibian_5.assetbundle");
            Assert.Equal(Version2["/Assetbundles/2/Scene/haibian_5.assetbundle"], File.ReadAllText(bundle));
            // Requests holds absolute paths, so this proves the bundle was fetched from this
            // server under the version 2 folder.
            Assert.Contains("/Assetbundles/2/Scene/haibian_5.assetbundle", server.Requests);
        }
    }

    [Fact]
    public void UpgradeReplacesABundleUnpackedAtTheFirstStart()
    {
        var files = new Dictionary<string, string>
        {
            { "/Assetbundles/ServerSetting.txt", "{\"resVersion\":2}" },
            { "/Assetbundles/2/ReleaseList.txt", "[\"/Scene/haibian_4\"]" },
            { "/Assetbundles/2/Scene/haibian_4.assetbundle", "{\"scene\":{\"name\":\"haibian_4\",\"children\":[]}}" },
        };
        using (var server = new UpdateServer(files))
        using (var game = new GameSession(AtMenu))
        {
            game.ScreensUntil("发现新版本是否更新?");
            game.Do("click UI_TipFrame_BtnYes");
            game.ScreensUntil("UI_Menu(Clone)");

            Assert.Contains("\"resVersion\":2", game.DataText("GameSetting.txt"));
            string bundle = Path.Combine(game.DataDir, "AssetBundles", "Scene", "haibian_4.assetbundle");
            // The file at this path must end up holding exactly the served body.
            Assert.Equal(files["/Assetbundles/2/Scene/haibian_4.assetbundle"], File.ReadAllText(bundle));
        }
    }

    [Fact]
    public void AFailedDownloadStopsTheUpgradeAndItsVersionIsOfferedAgain()
    {
        // A copy, so Version2 stays intact for the other tests; without the bundle key the server
        // answers 404 for that path.
        var files = new Dictionary<string, string>(Version2);
        files.Remove("/Assetbundles/2/Scene/haibian_5.assetbundle");
        string setting;
        using (var server = new UpdateServer(files))
        using (var game = new GameSession(AtMenu))
        {
            game.ScreensUntil("发现新版本是否更新?");
            game.Do("click UI_TipFrame_BtnYes");
            string seen = game.ScreensUntil("UI_Menu(Clone)");
            Assert.Contains("更新失败(2_1),停止更新..", seen);
            Assert.Contains("UI_Menu(Clone)", game.Screen());
            // The version stays at 1 and no bundle file is left behind for the failed download.
            Assert.Contains("\"resVersion\":1", game.DataText("GameSetting.txt"));
            Assert.False(File.Exists(Path.Combine(game.DataDir, "AssetBundles", "Scene", "haibian_5.assetbundle")));

            // A quality change saves the settings again: the quality, and still the version installed.
            game.Do("wait 1", "click UI_Menu_Set", "click UI_Quality_Low", "click ReturnButton");
            // Kept after the session ends so the next session starts with these saved settings.
            setting = game.DataText("GameSetting.txt");
            Assert.Contains("\"qualityLevel\":1", setting);
            Assert.Contains("\"resVersion\":1", setting);
        }
        // The next start offers version 2 again.
        using (var server = new UpdateServer(files))
        using (var game = new GameSession(AtMenu, setting))
        {
            // The saved resVersion is still 1, so the server's version 2 is offered again.
            Assert.Contains("label Content: 发现新版本是否更新?", game.ScreensUntil("发现新版本是否更新?"));
        }
    }

    [Fact]
    public void AReleaseListThatIsNoListStopsTheUpgrade()
    {
        var files = new Dictionary<string, string>(Version2);
        // Not a JSON list, so the release list can't be read as one.
        files["/Assetbundles/2/ReleaseList.txt"] = "<html>busy</html>";
        using (var server = new UpdateServer(files))
        using (var game = new GameSession(AtMenu))
        {
            game.ScreensUntil("发现新版本是否更新?");
            game.Do("click UI_TipFrame_BtnYes");
            string seen = game.ScreensUntil("UI_Menu(Clone)");
            Assert.Contains("更新失败..", seen);
            Assert.Contains("UI_Menu(Clone)", game.Screen());
            Assert.Contains("\"resVersion\":1", game.DataText("GameSetting.txt"));
            // This Assert.Single overload counts entries equal to the path, so the release list
            // was fetched exactly once, with no retry.
            Assert.Single(server.Requests, "/Assetbundles/2/ReleaseList.txt");
        }
    }

    /// <summary>
    /// A small update server on 127.0.0.1 (a free port) serving the given files. It sets
    /// GAME_SERVER for the game started after it, and stops on Dispose or after a minute at the latest.
    /// </summary>
    sealed class UpdateServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> files;
        /// <summary>
        /// One-shot timer that closes the listener if Dispose never comes.
        /// </summary>
        readonly Timer limit;
        /// <summary>
        /// Every requested path in arrival order, 404s included; a concurrent queue because Serve
        /// adds to it from a pool thread while the test reads it.
        /// </summary>
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        public UpdateServer(Dictionary<string, string> files)
        {
            this.files = files;
            // Binding port 0 lets the OS choose a free loopback port; the probe is stopped so the
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(address + "/");
            listener.Start();
            // Runs the accept loop in the background so the constructor returns at once.
            Task.Run(Serve);
            // Fires once after 60000 ms, since Timeout.Infinite gives no period.
            limit = new Timer(delegate { Stop(); }, null, 60000, Timeout.Infinite);
            Environment.SetEnvironmentVariable("GAME_SERVER", address);
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // Closing the listener makes the pending wait throw, which ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Requests.Enqueue(context.Request.Url.AbsolutePath);
                string body;
                if (files.TryGetValue(context.Request.Url.AbsolutePath, out body))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    // Known paths get their UTF-8 body with its exact length; {"resVersion":2},
                    // for example, is 16 bytes.
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                // Closing the response sends it, including the empty 404 one.
                context.Response.Close();
            }
        }

        void Stop()
        {
            // Both the timer and Dispose can call this, so a second close is ignored.
            try { listener.Close(); } catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            // The timer goes first so it can't fire later; GAME_SERVER is then unset so it no
            // longer points at this closed port.
            limit.Dispose();
            Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
        }
    }
}
