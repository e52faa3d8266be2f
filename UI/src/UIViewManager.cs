using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// Opens views by name from the view table (Config/ViewManagerPrefabs.json). A view is made from its
/// prefab under this root, kept after closing when IsCached (else destroyed), and placed among its
/// siblings by Order, higher on top.
/// </summary>
public class UIViewManager : MonoBehaviour
{
    private const string CONFIG_FILE = "ViewManagerPrefabs.json";

    private static UIViewManager _instance;
    private static int _freezeCount;

    private readonly Dictionary<string, ViewManagerPrefabsData> _datas = new Dictionary<string, ViewManagerPrefabsData>();
    private readonly Dictionary<string, UIBaseView> _views = new Dictionary<string, UIBaseView>();

    public static UIViewManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("UIViewManager").AddComponent<UIViewManager>();
        }
        return _instance;
    }

    public void Init()
    {
        _datas.Clear();
        foreach (var data in Singleton<ConfigManager>.Instance.Get<ViewManagerPrefabsData[]>(CONFIG_FILE))
        {
            _datas[data.Name] = data;
        }
    }

    /// <summary>
    /// Opens the view unless it is already shown, brings it up within its Order, then calls Display
    /// when display is set.
    /// </summary>
    public static UIBaseView ShowView(string name, TweenedAction onStart = null, TweenedAction onComplete = null, bool display = true)
    {
        var manager = GetInstance();
        UIBaseView view;
        if (!manager._views.TryGetValue(name, out view) || view == null)
        {
            view = manager.CreateView(name);
            if (view == null)
            {
                return null;
            }
            manager._views[name] = view;
        }
        manager.Sort(view.transform);
        if (!view.IsActive())
        {
            view.Open(onStart, onComplete);
        }
        if (display)
        {
            view.Display();
        }
        return view;
    }

    public static void HidView(string name)
    {
        UIBaseView view;
        if (GetInstance()._views.TryGetValue(name, out view) && view != null && view.IsActive())
        {
            view.Close();
        }
    }

    public static void HidAllView()
    {
        foreach (var view in new List<UIBaseView>(GetInstance()._views.Values))
        {
            if (view != null && view.IsActive())
            {
                view.Close();
            }
        }
    }

    public static bool ViewIsShow(string name)
    {
        UIBaseView view;
        return GetInstance()._views.TryGetValue(name, out view) && view != null && view.IsActive();
    }

    // Nested freezes count up; input stays blocked until every Freeze has had its Unfreeze.
    public static void Freeze()
    {
        _freezeCount++;
    }

    public static void Unfreeze()
    {
        if (_freezeCount > 0)
        {
            _freezeCount--;
        }
    }

    internal static void OnViewClosed(UIBaseView view)
    {
        if (_instance == null)
        {
            return;
        }
        UIBaseView shown;
        ViewManagerPrefabsData data;
        if (_instance._views.TryGetValue(view.name, out shown) && shown == view
            && _instance._datas.TryGetValue(view.name, out data) && !data.IsCached)
        {
            _instance._views.Remove(view.name);
            Destroy(view.gameObject);
        }
    }

    private UIBaseView CreateView(string name)
    {
        ViewManagerPrefabsData data;
        if (!_datas.TryGetValue(name, out data))
        {
            Debug.LogError("View not in table: " + name);
            return null;
        }
        // Landscape first; the portrait prefab stands in when no landscape one is given.
        var path = string.IsNullOrEmpty(data.Horizontal) ? data.Vertical : data.Horizontal;
        var prefab = (GameObject)ResourcePool.GetResourcePool().LoadResource(path, typeof(GameObject));
        if (prefab == null)
        {
            return null;
        }
        var go = Instantiate(prefab, transform);
        go.name = name;
        // Kept hidden until Open shows it.
        Misc.SetActive(go, false);
        return go.GetComponent<UIBaseView>();
    }

    private void Sort(Transform view)
    {
        var order = OrderOf(view);
        view.SetAsLastSibling();
        var index = view.GetSiblingIndex();
        while (index > 0 && OrderOf(transform.GetChild(index - 1)) > order)
        {
            index--;
        }
        view.SetSiblingIndex(index);
    }

    private int OrderOf(Transform view)
    {
        ViewManagerPrefabsData data;
        return _datas.TryGetValue(view.name, out data) ? data.Order : 0;
    }
}
