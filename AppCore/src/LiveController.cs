/*
 * Manages the live-operations side of the client: it fetches a remote client configuration and
 * drives upgrades from it. Start loads LiveConfig from Resources and creates two one-shot timers
 * and a file downloader; Stop deactivates and releases them. Request fetches ClientConfig over
 * HTTP and re-arms the request timer after RequestInterval until a reply reports IsRunning. The
 * timer tick calls Request again, which forms a polling loop. On Android, StartUpgrade downloads
 * an APK; when the download succeeds it starts the installer and quits after QuitInterval. On iOS
 * it opens PackageUrl instead. Members that read ClientConfig require a successful Request first.
 */
using Common;
using Live.Models;
using Network;
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine;

namespace AppCore
{
    // 直播控制器(运营检查)
    public class LiveController : Singleton<LiveController>
    {
        /// <summary>
        /// Delays for the two one-shot timers: the wait before Request is retried, and the wait
        /// between launching the installer and quitting.
        /// </summary>
        private const long RequestInterval = 3000;
        private const long QuitInterval = 500;
        /// <summary>
        /// PlayerPrefs key holding the id of the last game notice the player confirmed.
        /// </summary>
        private const string KeyGameNoticeId = "GameNoticeId";

        private ITimer _requestTimer;   // 请求计时器
        /// <summary>
        /// Position in ClientConfig.AgentUrls; reset to 0 by Start and advanced cyclically by
        /// SwitchAgentUrl.
        /// </summary>
        private int _agentUrlIndex;     // 代理服务器地址索引
        private FileDownloader _upgradePackageDownloader;   // 升级包下载器
        private ITimer _quitTimer;       // 退出计时器

        // 直播配置
        public LiveConfig Config { get; private set; }
        // 操作系统
        public BaseTypes.ClientOperatingSystem OperatingSystem
        {
            get
            {
                // The Windows player and editor both report Windows; every other platform, the
                // macOS editor included, maps to Undefined, so StartUpgrade then returns false.
                switch(Application.platform)
                {
                    case RuntimePlatform.WindowsPlayer:
                    case RuntimePlatform.WindowsEditor:
                        return BaseTypes.ClientOperatingSystem.Windows;
                    case RuntimePlatform.Android:
                        return BaseTypes.ClientOperatingSystem.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return BaseTypes.ClientOperatingSystem.iOS;
                    default:
                        return BaseTypes.ClientOperatingSystem.Undefined;
                }
            }
        }
        // 客户端配置
        public Live.Models.ClientConfig ClientConfig { get; private set; }
        // 代理服务器地址
        public string AgentUrl
        {
            // Null until a config has loaded, or when the index is past the end; an empty
            // AgentUrls array always yields null.
            get { return ClientConfig != null && _agentUrlIndex < ClientConfig.AgentUrls.Length ? ClientConfig.AgentUrls[_agentUrlIndex] : null; }
        }
        // 请求数据前的事件
        public Action<LiveController> OnRequest { get; set; }
        // 请求数据成功后的事件
        public Action<LiveController> OnRequestSuccess { get; set; }
        // 请求数据失败后的事件
        public Action<LiveController> OnRequestFail { get; set; }
        // 下载升级包进度变更事件
        public Action<LiveController, int> OnDownloadUpgradePackageProgress { get; set; }
        // 下载升级包失败事件
        public Action<LiveController> OnDownloadUpgradePackageFail { get; set; }

        /// <summary>
        /// 启动直播
        /// </summary>
        public void Start()
        {
            // 加载配置
            Config = JsonConvert.DeserializeObject<LiveConfig>(Resources.Load<TextAsset>(Path.Combine("Live", "LiveConfig")).text);
            // 创建请求计时器
            _requestTimer = TimerFactory.Instance.Create(TimerType.OneShot, "LiveController.RequestTimer");
            // One-shot, so it fires once per activation; Request reactivates it whenever another
            // attempt is needed.
            _requestTimer.Interval = RequestInterval;
            _requestTimer.OnTick += RequestTimerTick;
            // 重置代理服务器地址索引
            _agentUrlIndex = 0;
            // 创建升级包下载器
            _upgradePackageDownloader = new FileDownloader();
            _upgradePackageDownloader.OnDownloadSuccess += DownloadSuccess;
            _upgradePackageDownloader.OnDownloadFail += DownloadFail;
            _upgradePackageDownloader.OnDownloadProgress += DownloadProgress;
            // 创建退出计时器
            _quitTimer = TimerFactory.Instance.Create(TimerType.OneShot, "LiveController.QuitTimer");
            _quitTimer.Interval = QuitInterval;
            _quitTimer.OnTick += QuitTimeTick;
        }
        /// <summary>
        /// 停止直播
        /// </summary>
        public void Stop()
        {
            // 销毁退出计时器
            if(_quitTimer != null)
            {
                // Each timer is deactivated and unsubscribed before Destroy, so no tick can reach
                // a handler mid-teardown; Stop also tolerates being called without Start.
                _quitTimer.Active = false;
                _quitTimer.OnTick -= QuitTimeTick;
                _quitTimer.Destroy();
                _quitTimer = null;
            }
            // 销毁升级包下载器
            if(_upgradePackageDownloader != null)
            {
                _upgradePackageDownloader.OnDownloadSuccess -= DownloadSuccess;
                _upgradePackageDownloader.OnDownloadFail -= DownloadFail;
                _upgradePackageDownloader.OnDownloadProgress -= DownloadProgress;
                _upgradePackageDownloader.Dispose();
                _upgradePackageDownloader = null;
            }
            // 销毁请求计时器
            if(_requestTimer != null)
            {
                _requestTimer.Active = false;
                _requestTimer.OnTick -= RequestTimerTick;
                _requestTimer.Destroy();
                _requestTimer = null;
            }
        }

        /// <summary>
        /// 请求线上客户端配置
        /// <para>请求参数<see cref="Live.Models.ClientConfig"/></para>
        /// </summary>
        public void Request()
        {
            OnRequest?.Invoke(this);
            // ServerUrl is a format string: its first placeholder receives PlatformId and its
            // second the OperatingSystem enum name.
            WebClient.Get(new WebRequest() { Url = string.Format(Config.ServerUrl, Config.PlatformId, OperatingSystem) }, (success, responseData) =>
            {
                if(success)
                {
                    // Each success replaces ClientConfig, so AgentUrl and the notice checks always
                    // read the latest reply.
                    ClientConfig = JsonConvert.DeserializeObject<Live.Models.ClientConfig>(responseData);
                    OnRequestSuccess?.Invoke(this);
                    // Polling continues while the server reports IsRunning as false. For example,
                    // a failure arms the timer, RequestTimerTick calls Request, and a later reply
                    // with IsRunning true ends the loop.
                    if(!ClientConfig.IsRunning)
                        _requestTimer.Active = true;
                }
                else
                {
                    OnRequestFail?.Invoke(this);
                    _requestTimer.Active = true;
                }
            });
        }
        /// <summary>
        /// 开始升级(下载新应用并安装)
        /// </summary>
        /// <returns>若已开始升级则返回true，否则返回false</returns>
        public bool StartUpgrade()
        {
            // Any difference counts as new, not only a higher version, so a server version older
            // than Application.version also triggers an upgrade.
            var hasNewVersion = Application.version != ClientConfig.Version;
            switch(OperatingSystem)
            {
                case BaseTypes.ClientOperatingSystem.Android:
                    var filePath = GetUpgradePackagePath();
                    // A leftover package is deleted even when no upgrade follows, so a stale APK
                    // is never installed.
                    if(File.Exists(filePath))
                        File.Delete(filePath);              // 如果升级包存在, 先删除原升级包
                    if(hasNewVersion)
                    {
                        // The download runs asynchronously; progress and failure reach the events
                        // below, and success goes to DownloadSuccess, which installs the package.
                        _upgradePackageDownloader.Start(ClientConfig.PackageUrl, filePath);    // 开始下载
                        return true;
                    }
                    break;
                case BaseTypes.ClientOperatingSystem.iOS:
                    if(hasNewVersion)
                    {
                        // iOS has no download step: the package URL is opened and the method
                        // reports that an upgrade has started.
                        Application.OpenURL(ClientConfig.PackageUrl);
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// 将当前代理服务器地址切换至下一个
        /// </summary>
        public void SwitchAgentUrl()
        {
            // Advances with wrap-around; with three URLs an index of 2 becomes 3 and then resets
            // to 0. Nothing happens without a config or with an empty list.
            if(ClientConfig != null && _agentUrlIndex < ClientConfig.AgentUrls.Length)
            {
                _agentUrlIndex++;
                if(_agentUrlIndex >= ClientConfig.AgentUrls.Length)
                    _agentUrlIndex = 0;
            }
        }
        /// <summary>
        /// 检查游戏公告是否需要显示
        /// </summary>
        /// <returns>若需要显示则返回true，否则返回false</returns>
        public bool CheckShowGameNotice()
        {
            // Requires ClientConfig. A stored id of 0, the default when nothing was saved, differs
            // from GameNoticeId 5, so the notice shows; after EnsureShowGameNotice stores 5 it
            // shows only if IsAlwaysShowGameNotice is set.
            return PlayerPrefs.GetInt(KeyGameNoticeId, 0) != ClientConfig.GameNoticeId || ClientConfig.IsAlwaysShowGameNotice;
        }
        /// <summary>
        /// 确认已显示游戏公告
        /// </summary>
        public void EnsureShowGameNotice()
        {
            PlayerPrefs.SetInt(KeyGameNoticeId, ClientConfig.GameNoticeId);
        }
        /// <summary>
        /// 获取升级包路径
        /// </summary>
        /// <returns></returns>
        private string GetUpgradePackagePath()
        {
            if(OperatingSystem == BaseTypes.ClientOperatingSystem.Android)
                return Application.persistentDataPath + "/Package.apk";
            else
                return string.Empty;
        }
        public void InstallApk(string path)
        {
            try
            {
                var fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
                var intent = new AndroidJavaClass("android.content.Intent");
                var actionView = intent.GetStatic<string>("ACTION_VIEW");
                var flagNewTask = intent.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
                var flagReadUriPermission = intent.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", actionView);
                AndroidJavaObject unityActivity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject filePath = new AndroidJavaObject("java.io.File", path);
                // A content URI from FileProvider, plus the read-permission flag below, lets the
                // system installer open a file in this app's private storage; the authority is
                // Application.identifier followed by ".fileprovider".
                AndroidJavaObject uri = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", unityActivity, $"{Application.identifier}.fileprovider", filePath);

                intentObject.Call<AndroidJavaObject>("setFlags", flagNewTask);
                intentObject.Call<AndroidJavaObject>("addFlags", flagReadUriPermission);
                intentObject.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive");
                unityActivity.Call("startActivity", intentObject);
            }
            catch(Exception e)
            {
                // Any interop failure is only logged, and DownloadSuccess still arms the quit
                // timer afterwards.
                Debug.LogError(e.Message);
            }
        }

        private void RequestTimerTick(ITimer sender)
        {
            // Deactivated before calling Request, because Request's callback may set Active again
            // to schedule the next attempt.
            _requestTimer.Active = false;
            Request();
        }
        private void DownloadSuccess(FileDownloader sender)
        {
            if(OperatingSystem == BaseTypes.ClientOperatingSystem.Android)
            {
                InstallApk(GetUpgradePackagePath());
                // Quitting is delayed by QuitInterval, so the install activity is started before
                // the app exits.
                _quitTimer.Active = true;
            }
        }
        private void DownloadFail(FileDownloader sender)
        {
            OnDownloadUpgradePackageFail?.Invoke(this);
        }
        private void DownloadProgress(FileDownloader sender)
        {
            // Forwards the downloader's DownloadedPercent as an integer.
            OnDownloadUpgradePackageProgress?.Invoke(this, _upgradePackageDownloader.DownloadedPercent);
        }

        private void QuitTimeTick(ITimer sender)
        {
            _quitTimer.Active = false;
            Application.Quit();
        }
    }
}
