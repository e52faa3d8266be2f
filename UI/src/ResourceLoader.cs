/*
 * Downloads one platform's asset bundles from a remote folder and serves assets from them by their
 * path relative to Resources. Instance lazily creates a persistent GameObject carrying the loader
 * and reads the platform folder name from the Platform text asset. CheckVersion fetches
 * manifest.json from remote/BuildTarget and prepares one hash- and CRC-checked request per bundle.
 * LoadBundles then fetches the bundles one by one, reports progress through the events, builds the
 * path map and raises OnSuccess. The Load methods find nothing until that map is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppCore.Common;
using UnityEngine;
using UnityEngine.Build.Pipeline;
using UnityEngine.Networking;

public class ResourceLoader : MonoBehaviour, IResourceLoader
{
    [Serializable]
    public class CompatibilityAssetBundleManifestData
    {
        public string[] m_Keys;
        public BundleDetails[] m_Values;

        public CompatibilityAssetBundleManifest ToAssetBundleManifest()
        {
            Dictionary<string, BundleDetails> results = new Dictionary<string, BundleDetails>();
            // Pairing stops at the shorter array, and a repeated key keeps its first details.
            for (int i = 0; i < m_Keys.Length && i < m_Values.Length; i++)
            {
                string key = m_Keys[i];
                if (!results.ContainsKey(key))
                {
                    results.Add(key, m_Values[i]);
                }
            }

            var manifest = ScriptableObject.CreateInstance<CompatibilityAssetBundleManifest>();
            manifest.SetResults(results);
            return manifest;
        }
    }

    [System.Serializable]
    private struct AssetBundleRequest
    {
        public string name;
        public UnityWebRequest webReq;
    }

    private struct ResLoadInfo
    {
        public string assetName;
        public AssetBundle assetBundle;
    }

    public const string Platform_Path = "Platform";

    private static ResourceLoader instance;
    /// <summary>
    /// Bundles fetched by LoadBundles, keyed by each bundle's own name and released in OnDestroy.
    /// </summary>
    private Dictionary<string, AssetBundle> loadedBundles;
    /// <summary>
    /// Maps a Resources-relative path without extension to the asset's location; filled by
    /// GenAssetsPathMap.
    /// </summary>
    private Dictionary<string, ResLoadInfo> assetsMap;

    /// <summary>
    /// Stays true after OnDestroy, even though the next Instance access builds a new loader.
    /// </summary>
    public static bool Destroyed { get; private set; }

    /// <summary>
    /// OnFilesProgressChanged reports (files done, file total); OnBytesProgressChanged reports 0–1
    /// progress for the current file.
    /// </summary>
    public event Action<int, int> OnFilesProgressChanged;
    public event Action<float> OnBytesProgressChanged;
    public event Action<string> OnError;
    public event Action OnSuccess;
    const string Resources_Path = "Assets/Resources/";

    public string BuildTarget { get; private set; }

    public static ResourceLoader Instance {
        get {
            if (instance == null) {
                GameObject loaderGo = new GameObject("ResourceLoader");
                DontDestroyOnLoad(loaderGo);
                instance = loaderGo.AddComponent<ResourceLoader>();
                instance.loadedBundles = new Dictionary<string, AssetBundle>();
                // Keys compare ignoring case, so "UI/Main" and "ui/main" find the same asset.
                instance.assetsMap = new Dictionary<string, ResLoadInfo>(StringComparer.OrdinalIgnoreCase);
                instance.BuildTarget = Resources.Load<TextAsset>(Platform_Path).text;
            }
            return instance;
        }
    }

    public void CheckVersion(string remote)
    {
        instance.StartCoroutine(instance.DownloadManifest(remote));
    }

    public T Load<T>(string assetPath) where T : UnityEngine.Object
    {
        // Backslashes are turned into forward slashes to match the map's keys, so "UI\\Main" looks
        // up "UI/Main". An unknown path returns null.
        assetPath = assetPath.Replace("\\", "/");
        T result = null;
        ResLoadInfo loadInfo;
        if (assetsMap.TryGetValue(assetPath, out loadInfo))
        {
            result = loadInfo.assetBundle.LoadAsset<T>(loadInfo.assetName);
        }
        return result;
    }

    public UnityEngine.Object Load(string assetPath, Type typeInfo)
    {
        assetPath = assetPath.Replace("\\", "/");
        UnityEngine.Object result = null;
        ResLoadInfo loadInfo;
        if (assetsMap.TryGetValue(assetPath, out loadInfo))
        {
            result = loadInfo.assetBundle.LoadAsset(loadInfo.assetName, typeInfo);
        }
        return result;
    }

    private IEnumerator DownloadManifest(string remote)
    {
        string platformDir = string.Format("{0}/{1}", remote, BuildTarget);
        string manifestUrl = platformDir + "/manifest.json";
        var webReq = UnityWebRequest.Get(manifestUrl);

        // The manifest counts as one file in the progress events.
        OnBytesProgressChanged?.Invoke(0);
        OnFilesProgressChanged?.Invoke(0, 1);
        var asyncOp = webReq.SendWebRequest();
        while (!asyncOp.isDone)
        {
            OnBytesProgressChanged?.Invoke(asyncOp.progress);
            yield return null;
        }

        // On failure OnError fires and nothing else follows: no bundle requests are made and
        // OnSuccess is not raised.
        if (webReq.isNetworkError || webReq.isHttpError)
        {
            OnError?.Invoke(webReq.error);
            webReq.Dispose();
            yield break;
        }

        OnBytesProgressChanged?.Invoke(1);
        OnFilesProgressChanged?.Invoke(1, 1);

        var bundleManifestData =JsonUtility.FromJson<CompatibilityAssetBundleManifestData>(webReq.downloadHandler.text);
        webReq.Dispose();
        var bundleManifest = bundleManifestData.ToAssetBundleManifest();

        var allBundles = bundleManifest.GetAllAssetBundles();
        var requestList = new List<AssetBundleRequest>();
        for (int i = 0, len = allBundles.Length; i < len; i++)
        {
            string bundle = allBundles[i];
            // The hash and CRC go into the request so Unity's bundle cache can reuse a stored copy
            // with the same hash and check the downloaded data against the CRC.
            var hash = bundleManifest.GetAssetBundleHash(bundle);
            var crc = bundleManifest.GetAssetBundleCrc(bundle);
            string url = string.Format("{0}/{1}", platformDir, bundle);

            requestList.Add(new AssetBundleRequest
            {
                name = bundle,
                webReq = UnityWebRequestAssetBundle.GetAssetBundle(url, hash, crc)
            });
            Debug.LogFormat("url={0};hash={1};crc={2}", url, hash, crc);
        }

        // The requests above are only created; LoadBundles sends them one at a time.
        StartCoroutine(LoadBundles(requestList));
    }

    private IEnumerator LoadBundles(List<AssetBundleRequest> list)
    {
        int totalFile = list.Count;
        int loadedCount = 0;
        // Handles the list front to back and removes each entry once it is handled, so at most one
        // download runs at a time.
        while (list.Count > 0)
        {
            AssetBundleRequest req = list[0];

            // A bundle already loaded under the same name is not downloaded again. It still counts
            // toward file progress but is not added to loadedBundles, so its assets stay out of
            // the path map.
            var loadedBundle = AssetBundle.GetAllLoadedAssetBundles();
            bool existed = false;
            foreach (var bundle in loadedBundle)
            {
                if (bundle.name == req.name)
                {
                    existed = true;
                }
            }
            if (!existed)
            {
                //网络进度模拟，因为下载网速快就会来不及触发OnBytesProgressChanged
                float simulativeProgress = 0;
                OnBytesProgressChanged?.Invoke(simulativeProgress);
                OnFilesProgressChanged?.Invoke(loadedCount, totalFile);

                var asyncOp = req.webReq.SendWebRequest();
                while (!asyncOp.isDone)
                {
                    var rawProgress = asyncOp.progress;
                    float progress;
                    // While Unity reports 0, the shown value climbs 0.04 per frame until it passes
                    // 0.5 (0.52 after 13 frames). Once real progress arrives, the larger of the
                    // two values is shown, so the bar never moves back.
                    if (rawProgress > 0)
                    {
                        progress = Mathf.Max(rawProgress, simulativeProgress);
                    }
                    else
                    {
                        if (simulativeProgress < 0.5f)
                        {
                            simulativeProgress += 0.04f;
                        }
                        progress = simulativeProgress;
                    }
                    OnBytesProgressChanged?.Invoke(progress);
                    yield return null;
                }

                // An error stops the whole run: the remaining bundles are not fetched and
                // OnSuccess is not raised.
                if (req.webReq.isNetworkError || req.webReq.isHttpError)
                {
                    OnError?.Invoke(req.webReq.error);
                    req.webReq.Dispose();
                    yield break;
                }

                OnBytesProgressChanged?.Invoke(1);
                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(req.webReq);
                loadedBundles.Add(bundle.name, bundle);
                req.webReq.Dispose();
            }
            // The count is raised after each bundle is handled, so the final call reports (total,
            // total).
            OnFilesProgressChanged?.Invoke(++loadedCount, totalFile);
            list.RemoveAt(0);
        }
        // The map is built only after every bundle is in, so Load works once OnSuccess fires.
        GenAssetsPathMap();
        OnSuccess?.Invoke();
    }

    private void GenAssetsPathMap()
    {
        foreach(var kv in loadedBundles)
        {
            AssetBundle bundle = kv.Value;
            var allAsset = bundle.GetAllAssetNames();
            foreach (var item in allAsset)
            {
                // Only assets under Assets/Resources/ get a key: the path after that prefix up to
                // the last '.', so Assets/Resources/UI/Main.prefab becomes UI/Main.
                if (item.StartsWith(Resources_Path, StringComparison.OrdinalIgnoreCase))
                {
                    var last = item.LastIndexOf('.');
                    var key = item.Substring(Resources_Path.Length, last - Resources_Path.Length);
                    // If two bundles hold the same key, the one enumerated first wins.
                    if (!assetsMap.ContainsKey(key))
                    {
                        assetsMap.Add(key, new ResLoadInfo
                        {
                            assetName = item,
                            assetBundle = bundle
                        });
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        // Clearing instance lets the next Instance access create a fresh loader.
        instance = null;
        foreach (var loaded in loadedBundles.Values)
        {
            // Unload(false) frees the bundle data but leaves objects already loaded from it in
            // memory.
            loaded.Unload(false);
        }
        loadedBundles.Clear();
        assetsMap.Clear();
        Destroyed = true;
    }
}
