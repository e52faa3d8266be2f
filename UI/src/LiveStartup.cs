/*
 * Runs the startup screen. One frame after Start it starts the app, hands the resource loader to
 * the core, subscribes to loader and backend events, and sends the backend request. The reply
 * leads to one of three paths: a maintenance notice, an upgrade package download, or a resource
 * version check. A successful resource load starts the deferred app setup and opens the Lobby
 * scene. Progress events drive the bar and labels, and OnDestroy detaches every handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiveStartup : MonoBehaviour
{
    #region inspector
    [SerializeField]
    private Slider _progressBar;
    [SerializeField]
    private Text _progressHint;
    [SerializeField]
    private Text _progressPercent;

    [SerializeField]
    private Image _info;
    [SerializeField]
    private Text _infoHint;
    #endregion inspector

    private const string STR_DOWNLOADING_WAIT = "游戏下载资源中，请耐心等待 <color=red>（{0}/{1}）</color>";
    private const string STR_LOADING_WAIT = "游戏加载资源中，请耐心等待";
    private const string STR_DOWNLOAD_ERROR = "<color=red>下载资源错误，请检查网络！</color>";
    private const string STR_INIT_ERROR = "<color=red>初始化错误，请检查网络！</color>";

    private const string STR_DOWNLOAD_UPGRADE_PACKAGE_WAIT = "游戏下载升级包中，请耐心等待";    
    private const string STR_DOWNLOAD_UPGRADE_PACKAGE_ERROR = "<color=red>下载升级包错误，请检查网络！</color>";

    void Awake()
    {
        
    }

    void Start()
    {
        StartCoroutine(DelayStart());
    }

    void OnDestroy()
    {
        Common.Singleton<AppCore.LiveController>.Instance.OnRequestSuccess -= OnRequestSuccess;
        Common.Singleton<AppCore.LiveController>.Instance.OnRequestFail -= OnRequestFail;
        Common.Singleton<AppCore.LiveController>.Instance.OnDownloadUpgradePackageFail -= OnDownloadUpgradePackageFail;
        Common.Singleton<AppCore.LiveController>.Instance.OnDownloadUpgradePackageProgress -= OnDownloadUpgradePackageProgress;

        // Checked first so teardown does not reach ResourceLoader.Instance once the loader reports
        // itself destroyed.
        if (!ResourceLoader.Destroyed)
        {
        ResourceLoader.Instance.OnSuccess -= ResLoaderOnSuccess;
        ResourceLoader.Instance.OnError -= ResLoaderOnError;
        ResourceLoader.Instance.OnFilesProgressChanged -= ResLoaderOnFilesProgressChanged;
        ResourceLoader.Instance.OnBytesProgressChanged -= ResLoaderOnBytesProgressChanged;
        }
    }

    IEnumerator DelayStart()
    {
        // Defers the startup work by one frame.
        yield return null;

        Common.Singleton<AppCore.App>.Instance.Start();
        // The loader is registered with the core before anything is requested, so later steps find
        // it in place.
        Common.Singleton<AppCore.Common.ResourceLoader>.Instance.SetLoader(ResourceLoader.Instance);

        // All handlers are attached before Request below, so no early callback is missed.
        ResourceLoader.Instance.OnSuccess += ResLoaderOnSuccess;
        ResourceLoader.Instance.OnError += ResLoaderOnError;
        ResourceLoader.Instance.OnFilesProgressChanged += ResLoaderOnFilesProgressChanged;
        ResourceLoader.Instance.OnBytesProgressChanged += ResLoaderOnBytesProgressChanged;

        Common.Singleton<AppCore.LiveController>.Instance.OnRequestSuccess += OnRequestSuccess;
        Common.Singleton<AppCore.LiveController>.Instance.OnRequestFail += OnRequestFail;
        Common.Singleton<AppCore.LiveController>.Instance.OnDownloadUpgradePackageFail += OnDownloadUpgradePackageFail;
        Common.Singleton<AppCore.LiveController>.Instance.OnDownloadUpgradePackageProgress += OnDownloadUpgradePackageProgress;

        Common.Singleton<AppCore.LiveController>.Instance.Request();
    }

    private void ResLoaderOnBytesProgressChanged(float progress) {
        // progress runs from 0 to 1; for example, 0.4567 sets the bar to 0.4567 and the label to
        // "45.7%".
        _progressBar.value = progress;
        _progressPercent.text = string.Format("{0:F1}%", progress * 100f);
    }

    private void ResLoaderOnFilesProgressChanged(int downloaded, int total) {
        _progressHint.text = string.Format("资源文件加载进度 {0}/{1}", downloaded, total);
    }

    private void ResLoaderOnError(string error) {
        ShowInfoHint(error);

        // Each error starts another version check at once, so loading keeps retrying until it
        // succeeds.
        ResourceLoader.Instance.CheckVersion(Common.Singleton<AppCore.LiveController>.Instance.ClientConfig.ResourceUrl);
    }

    private void ResLoaderOnSuccess() {
        // Deferred app setup runs before the Lobby scene starts loading.
        Common.Singleton<AppCore.App>.Instance.DeferredStart();
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Lobby");
    }

    //请求后台 进行版本检查成功
    private void OnRequestSuccess(AppCore.LiveController sender)
    {
        if (Common.Singleton<AppCore.LiveController>.Instance.ClientConfig.IsRunning)
        {
            // When the upgrade starts, the resource check is skipped here.
            if (Common.Singleton<AppCore.LiveController>.Instance.StartUpgrade())
            {
                //启动升级程序 下载升级包
                _progressHint.text = STR_DOWNLOAD_UPGRADE_PACKAGE_WAIT;
            }
            else
            {
                //开始下载资源更新
                ResourceLoader.Instance.CheckVersion(Common.Singleton<AppCore.LiveController>.Instance.ClientConfig.ResourceUrl);
            }
        }
        else
        {
            // The maintenance notice is shown with delayHide false, so it stays up.
            ShowInfoHint(Common.Singleton<AppCore.LiveController>.Instance.ClientConfig.MaintainNotice, false);
        }
    }

    //请求后台 进行版本检查失败
    private void OnRequestFail(AppCore.LiveController sender)
    {
        ShowInfoHint(STR_INIT_ERROR);
    }

    
    //下载升级包失败
    private void OnDownloadUpgradePackageFail(AppCore.LiveController sender)
    {
        ShowInfoHint(STR_DOWNLOAD_UPGRADE_PACKAGE_ERROR);
    }

    //下载升级包进度
    private void OnDownloadUpgradePackageProgress(AppCore.LiveController sender, int percent)
    {
        // percent runs from 0 to 100; 37 gives a bar value of 0.37 and the text "37%".
        _progressBar.value = percent / 100f;
        _progressPercent.text = string.Format("{0}%", percent);
    }

    //显示提示信息
    private void ShowInfoHint(string Text, bool delayHide = true) {
        HideInfoHint();

        _infoHint.text = Text;
        _info.gameObject.SetActive(true);

        if (delayHide) {
            // Cancelling first gives each new hint a full two seconds: hints at 0 s and 1.5 s hide
            // at 3.5 s, not at 2 s.
            CancelInvoke("HideInfoHint");
            Invoke("HideInfoHint", 2f);
        }
    }

    //隐藏提示信息
    private void HideInfoHint() {
        _info.gameObject.SetActive(false);
    }
}
