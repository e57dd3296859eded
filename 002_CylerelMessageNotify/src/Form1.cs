/*
 * Runs as a hidden, borderless 1×1 form with no taskbar entry and shows message popups. On Load it
 * reads its own process command line through WMI, splits it into token, device code, URL parts,
 * paging and filter values and an application name, sends an HTTP GET and deserializes the JSON
 * reply into MessageNotifyModel. On Shown it opens one MessageNotify window per message, or a
 * single summary window when there are more than five. As each window closes, a counter goes down,
 * and the application exits at zero. Shown depends on the model and MessageCount that Load sets.
 */
using Cylerel.MessageNotify.Models;
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Cylerel.MessageNotify
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 消息数
        /// </summary>
        int MessageCount;
        /// <summary>
        /// 应用名
        /// </summary>
        string ApplicationName;
        /// <summary>
        /// 请求消息通知数据
        /// </summary>
        MessageNotifyModel MessageNotifyModel;

        /// <summary>
        /// 初始化
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            // Created here so that Shown finds a non-null model with null data, and exits, when
            // Load returns early without replacing it.
            MessageNotifyModel = new MessageNotifyModel();
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //默认最小化
            this.WindowState = FormWindowState.Minimized;
            //默认隐藏
            this.ShowInTaskbar = false;
            this.SetVisibleCore(false);

            try
            {
                // Reads this process's own command line.
                string argument = GetRunningInstanceArgument();
                if (string.IsNullOrEmpty(argument))
                {
                    return;
                }
                // The whole command line is split on single spaces; part 0 is the executable path,
                // so the client's arguments are parts 1 to 10; fewer throw and the catch below exits.
                string[] strings = argument.Split(' ');
                // The token takes two parts, rejoined with the single space that the split
                // removed.
                string token = strings[1] + " " + strings[2];
                string deviceCode = strings[3];
                string API_Path = strings[4];
                string api_url = strings[5];
                string curPage = strings[6];
                string pageSize = strings[7];
                string status = strings[8];
                string type = strings[9];
                ApplicationName = strings[10];

                // Because token always holds the joining space, only an empty deviceCode, from two
                // adjacent spaces, stops here.
                if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(deviceCode))
                {
                    return;
                }

                using (var client = new HttpClient())
                {
                    // A plain concatenation, so the separating slash must already be at the end of
                    // API_Path or the start of api_url.
                    var request = new HttpRequestMessage(HttpMethod.Get, API_Path + api_url);
                    request.Headers.Add("Authorization", token);
                    request.Headers.Add("deviceCode", deviceCode);
                    // Paging and filter values travel as request headers, not in the query string.
                    request.Headers.Add("curPage", curPage);
                    request.Headers.Add("pageSize", pageSize);
                    request.Headers.Add("status", status);
                    request.Headers.Add("type", type);
                    // .Result blocks until the reply arrives; a network failure throws, and the
                    // catch below ends the app.
                    var res = client.SendAsync(request).Result;
                    if (res.IsSuccessStatusCode)
                    {
                        var resData = res.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(resData.Result))
                        {
                            var json = new JavaScriptSerializer();
                            MessageNotifyModel = json.Deserialize<MessageNotifyModel>(resData.Result);
                            // MessageCount starts at the number of returned items and later counts
                            // the popups still open.
                            MessageCount = MessageNotifyModel.data.list.Count;
                        }
                    }
                }
            }
            catch
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// 窗体完成显示事件
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            try
            {
                if (MessageNotifyModel.data != null && MessageNotifyModel.data.list != null && MessageNotifyModel.data.list.Count > 0)
                {
                    //消息过多时合并为一条汇总消息
                    if (MessageNotifyModel.data.list.Count > 5)
                    {
                        // With more than five items, the list becomes one summary that quotes
                        // data.total, the server's total rather than the list count. For 8
                        // messages, one window reads 您有8条消息待处理.
                        MessageNotifyModel.data.list.Clear();
                        var summary = new ListItem
                        {
                            type = 1,
                            title = string.Format("您有{0}条消息待处理", MessageNotifyModel.data.total),
                            msg = string.Format("您有{0}条消息待处理，请前往查看", MessageNotifyModel.data.total)
                        };
                        MessageNotifyModel.data.list.Add(summary);
                        MessageCount = 1;
                    }
                    // y runs from MessageCount+4 down to 5 across the loop; three items give 7, 6,
                    // 5.
                    int index = MessageCount - 1;
                    foreach (ListItem item in MessageNotifyModel.data.list)
                    {
                        int y = index + 5;
                        index--;

                        var message = new MessageNotify(item, y, ApplicationName);
                        message.Show();
                        // Every window, summary included, is counted down in Message_FormClosed.
                        message.FormClosed += Message_FormClosed;
                        // Opening waits 200 ms between windows.
                        Thread.Sleep(200);
                    }
                }
                else
                {
                    // No data, a null list or zero items leaves nothing to show, so the app exits.
                    Application.Exit();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs once per closed popup; closing the last one ends the application.
        /// </summary>
        private void Message_FormClosed(object sender, FormClosedEventArgs e)
        {
            MessageCount--;
            if (MessageCount == 0)
            {
                Application.Exit();
            }
        }
        /// <summary>
        /// 获取本进程启动时传递的参数
        /// </summary>
        private static string GetRunningInstanceArgument()
        {
            return GetCommandLineArgsCore(Process.GetCurrentProcess());
        }

        /// <summary>
        /// 获取本进程启动时传递的参数
        /// </summary>
        private static string GetCommandLineArgsCore(Process process)
        {
            // Looks up this process by id in Win32_Process and returns its full CommandLine, or ""
            // when no row or value comes back, which Load treats as nothing to do.
            using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id.ToString()))
            using (var objects = searcher.Get())
                return objects.Cast<ManagementBaseObject>().SingleOrDefault()?["CommandLine"]?.ToString() ?? "";
        }

        /// <summary>
        /// 设置窗体是否显示
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // Only forwards to the base; Load calls it with false to keep the form hidden.
            base.SetVisibleCore(value);
        }
    }
}
