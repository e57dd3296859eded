/*
 * Each test starts the notice server under mono on a free loopback port and collects every request
 * line it prints. The notifier runs under mono with arguments that reappear as the request's
 * headers and path and as the app label. xdotool then finds pop-ups and their labels by window
 * name and clicks their close button. Dispose kills whichever process is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The notifier (002) as the client starts it, against the notice server stand-in with the
    /// sample notices (seven, status 0, type 1), on the display that the test command provides.
    /// </summary>
    public class NotifierTests : IDisposable
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string[] SampleTitles = { "系统维护通知", "标书审核已通过", "新的投标邀请", "合同即将到期", "项目进度更新", "账号安全提醒", "资料归档完成" };

        readonly List<string> requests = new List<string>();
        readonly Process server;
        readonly string apiPath;
        Process notifier;

        public NotifierTests()
        {
            // Port 0 makes the OS pick a free port, which is read and released so the server can
            // bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            apiPath = "http://127.0.0.1:" + port;
            server = Mono("NoticeServer.exe", port + " " + Path.Combine(Dir, "notices.json"), true);
            // Waits for the server's start line, so no request is sent before it listens.
            Assert.StartsWith("listening", server.StandardOutput.ReadLine());
            // Drains the rest of stdout into requests under a lock, so the server never blocks on
            // a full pipe; as a background thread it cannot keep the test run alive.
            new Thread(() =>
            {
                string line;
                while ((line = server.StandardOutput.ReadLine()) != null) lock (requests) requests.Add(line);
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            foreach (var p in new[] { notifier, server })
            {
                if (p != null && !p.HasExited) p.Kill();
            }
        }

        static Process Mono(string exe, string arguments, bool redirect = false)
        {
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = redirect
            });
        }

        void StartNotifier(string pageSize, string status)
        {
            notifier = Mono("Cylerel.MessageNotify.exe", "Bearer tok-1 DEV-9 " + apiPath + " /msg/list 1 " + pageSize + " " + status + " 1 演示应用");
        }

        static string Xdotool(string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>Windows by name: top-level only (the pop-ups), or all (their labels too).</summary>
        static Dictionary<string, string> Windows(bool topLevel = true)
        {
            var windows = new Dictionary<string, string>();
            // --maxdepth 1 keeps top-level windows and --name . matches any non-empty name; for
            // duplicate names the first id is kept.
            foreach (var id in Xdotool("search " + (topLevel ? "--maxdepth 1 " : "") + "--name .").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = Xdotool("getwindowname " + id).TrimEnd('\n');
                if (!windows.ContainsKey(name)) windows.Add(name, id);
            }
            return windows;
        }

        static Dictionary<string, string> WaitForWindows(params string[] names)
        {
            var deadline = DateTime.Now.AddSeconds(30);
            var windows = Windows();
            // Polls every 300 ms for up to 30 s until all names appear; the assert after the loop
            // fails on any name still missing.
            while (!names.All(windows.ContainsKey) && DateTime.Now < deadline)
            {
                Thread.Sleep(300);
                windows = Windows();
            }
            Assert.Superset(new HashSet<string>(names), new HashSet<string>(windows.Keys));
            return windows;
        }

        static void ClickClose(string window)
        {
            // The point 281,14 lies inside the close button, which the designer puts at 266,2 with
            // size 30x24, so x runs from 266 to 296 and y from 2 to 26.
            Xdotool("mousemove --window " + window + " 281 14 click 1");
        }

        [Fact]
        public void ShowsOnePopUpPerNoticeAndEndsWhenTheLastIsClosed()
        {
            StartNotifier("3", "0");
            var windows = WaitForWindows(SampleTitles.Take(3).ToArray());
            lock (requests)
                Assert.Equal(new[] { "/msg/list Authorization=Bearer tok-1 deviceCode=DEV-9 curPage=1 pageSize=3 status=0 type=1" }, requests);
            Assert.DoesNotContain(SampleTitles[3], windows.Keys);
            // Labels are child windows, so the full search finds the app name and a message body.
            var labels = Windows(false).Keys;
            Assert.Contains("演示应用", labels);
            Assert.Contains("您提交的标书已审核通过。", labels);

            foreach (var title in SampleTitles.Take(2))
            {
                ClickClose(windows[title]);
                // With pop-ups still open the notifier must stay up, which WaitForExit returning
                // false after 1.5 s shows.
                Assert.False(notifier.WaitForExit(1500), "ended before the last pop-up was closed");
                Assert.DoesNotContain(title, Windows().Keys);
            }
            ClickClose(windows[SampleTitles[2]]);
            Assert.True(notifier.WaitForExit(15000), "still running after the last pop-up was closed");
        }

        [Fact]
        public void MoreThanFiveNoticesGiveOneSummaryPopUpWithTheTotal()
        {
            StartNotifier("10", "0");
            // Page size 10 returns all seven matching notices; since that is above five, one
            // summary pop-up with the total replaces the single pop-ups.
            var windows = WaitForWindows("您有7条消息待处理");
            Assert.DoesNotContain(windows.Keys, SampleTitles.Contains);
            Assert.Contains("您有7条消息待处理，请前往查看", Windows(false).Keys);

            ClickClose(windows["您有7条消息待处理"]);
            Assert.True(notifier.WaitForExit(15000), "still running after the summary was closed");
        }

        [Fact]
        public void EndsByItselfWhenThereIsNothingToShow()
        {
            // No sample notice has status 1, so the list is empty, and the notifier must exit
            // after exactly one request.
            StartNotifier("10", "1");
            Assert.True(notifier.WaitForExit(20000), "still running after an empty list");
            lock (requests) Assert.Single(requests);

            // With only two arguments the notifier must still exit by itself.
            notifier = Mono("Cylerel.MessageNotify.exe", "Bearer tok-1 DEV-9");
            Assert.True(notifier.WaitForExit(20000), "still running with too few arguments");
        }
    }
}
