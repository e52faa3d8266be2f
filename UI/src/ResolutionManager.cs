/*
 * Builds the list of full-screen resolutions the game offers: display modes no wider than 1920
 * whose aspect ratio matches the current screen, sorted by width ascending. The static constructor
 * caps Max_Width and Max_Height at 1920x1080 from the system screen size and then fills three
 * structures: key "WxH" to value, the sorted key list, and quality levels 0–2 to keys.
 * MaxResolutionValue and GetResolutionValue retry initialization if the maps are still empty.
 * Window sizes come from a separate path that scales the screen size and clamps it to the caps
 * while keeping the aspect ratio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResolutionManager
{
    public static ResolutionValue MinResolutionValue;

    /// <summary>
    /// Screen size clamped per axis to 1920x1080. It is set in the static constructor and used as
    /// the limit for window sizes and as the fallback mode.
    /// </summary>
    public static int Max_Width;
    public static int Max_Height;
    private const int MAX_WIDTH = 1920;
    private const int MAX_HEIGHT = 1080;
    private const float WindowModeScale = 0.83333f; // 窗口模式分辨率缩放比例

    /// <summary>
    /// Maps key "WxH" to its resolution; the same keys, sorted by width, are held in
    /// m_ListFullScreenResolutionNames.
    /// </summary>
    private static Dictionary<string, ResolutionValue> m_DictKeyToResolution = new Dictionary<string, ResolutionValue>();

    /// <summary>
    /// Maps levels 0, 1 and 2 to the smallest, middle and largest key.
    /// </summary>
    private static Dictionary<int, string> m_DictLevelToResolution = new Dictionary<int, string>();

    static ResolutionManager()
    {
        var rv = GetSystemScreenSize();
        var w = rv.Width;
        var h = rv.Height;
        Max_Width = w < MAX_WIDTH ? w : MAX_WIDTH;
        Max_Height = h < MAX_HEIGHT ? h : MAX_HEIGHT;
        InitDictResolution();
    }

    private static List<string> m_ListFullScreenResolutionNames = new List<string>();

    public static ResolutionValue MaxResolutionValue
    {
        get
        {
            // Cached after the first read: the widest entry, which is the last key of the
            // width-sorted list.
            if (!_maxResolutionValue.HasValue)
            {
                int count = m_ListFullScreenResolutionNames.Count;
                if (count == 0)
                {
                    InitDictResolution();
                    count = m_ListFullScreenResolutionNames.Count;
                }
                var maxKey = m_ListFullScreenResolutionNames[count - 1];
                if (m_DictKeyToResolution.ContainsKey(maxKey))
                {
                    _maxResolutionValue = m_DictKeyToResolution[maxKey];
                }
                else
                {
                    throw new Exception("Get MaxResolution Failed");
                }
            }
            return _maxResolutionValue.Value;
        }
    }

    /// <summary>
    /// Set only after a successful pass. It keeps a second run from calling Add with
    /// m_DictLevelToResolution keys that already exist, which would throw.
    /// </summary>
    private static bool IsInitDictResolution = false;

    private static ResolutionValue? _maxResolutionValue;

    /// <summary>
    /// 初始化可用分辨率
    /// </summary>
    public static void InitDictResolution()
    {
        if (IsInitDictResolution)
        {
            return;
        }

        ResolutionValue rv = GetSystemScreenSize();
        // An invalid screen size leaves the flag false, so the next caller of InitDictResolution
        // tries again.
        if (!rv.IsValid())
        {
            if(!Application.isEditor)
            {
                Debug.Log("Resolution Not Valid");
            }
            return;
        }
        var allResolution = DisplaySettings.GetAllResolution();
        var whRate = (float)rv.Width / rv.Height;
        for (int i = 0; i < allResolution.Count; i++)
        {
            var width = (int)allResolution[i].x;
            var height = (int)allResolution[i].y;
            var rate = (float)width / height;
            // Keeps modes whose ratio matches the screen's within float tolerance. For example, on
            // 2560x1440 (ratio about 1.778) a 1600x900 mode passes, while 1280x1024 (other ratio)
            // and 2560x1440 (wider than 1920) do not.
            if (width <= MAX_WIDTH && Mathf.Approximately(whRate, rate))
            {
                addResolutionValue(width, height);
            }
        }
        // If no mode matches, the screen size capped to Max_Width x Max_Height is used instead.
        if (m_ListFullScreenResolutionNames.Count == 0)
        {
            addResolutionValue(Max_Width, Max_Height);
        }
        // With 5 keys the three levels point at indices 0, 2 and 4; with a single key all three
        // levels share it.
        m_DictLevelToResolution.Add(0, m_ListFullScreenResolutionNames[0]);
        m_DictLevelToResolution.Add(1, m_ListFullScreenResolutionNames[m_ListFullScreenResolutionNames.Count / 2]);
        m_DictLevelToResolution.Add(2, m_ListFullScreenResolutionNames[m_ListFullScreenResolutionNames.Count - 1]);
        IsInitDictResolution = true;
    }

    private static void addResolutionValue(int width, int height)
    {
        ResolutionValue rv = new ResolutionValue(width, height);
        var key = width + "x" + height;
        rv.Key = key;
        // Duplicate sizes are skipped, and the list is re-sorted after every insert so it stays
        // ordered by width.
        if (!m_DictKeyToResolution.ContainsKey(key))
        {
            m_DictKeyToResolution.Add(key, rv);
            m_ListFullScreenResolutionNames.Add(key);
            m_ListFullScreenResolutionNames.Sort(CompareTwoRVKey);
        }
    }

    /// <summary>
    /// 从低到高排序
    /// </summary>
    static int CompareTwoRVKey(string rv1,string rv2)
    {
        // Compares only the width before the 'x'. Heights are ignored, and equal widths return 1,
        // never 0.
        int width1 = Int32.Parse(rv1.Split('x')[0]);
        int width2 = Int32.Parse(rv2.Split('x')[0]);
        if (width1 >= width2)
        {
            return 1;
        }
        return -1;
    }

    private static void addResolutionValue(ResolutionValue rv)
    {
        // The key is rebuilt from Width and Height, so any Key already set on rv is not used.
        addResolutionValue(rv.Width, rv.Height);
    }

    public static List<string> GetResolutionKeys()
    {
        // Returns the internal list itself, so changes a caller makes to it alter the manager's
        // sorted keys.
        return m_ListFullScreenResolutionNames;
    }

    /// <summary>
    /// 获取系统分辨率
    /// </summary>
    public static ResolutionValue GetSystemScreenSize()
    {
        int width = DisplaySettings.GetCurrentScreenSize(DisplaySettings.SM_CXSCREEN);
        int height = DisplaySettings.GetCurrentScreenSize(DisplaySettings.SM_CYSCREEN);
        var rv = new ResolutionValue(width, height);
        rv.Key = rv.Width + "x" + rv.Height;
        return rv;
    }

    /// <summary>
    /// 获取建议窗口分辨率(最大1920x1080)
    /// </summary>
    public static ResolutionValue GetSuitableWindowResolution()
    {
        // For example, on 2560x1440 scaling gives 2133x1199, which CheckResolution turns into
        // 1920x1079; on 1920x1080 it gives 1599x899, which is left unchanged.
        ResolutionValue rv = GetSystemScreenSize();
        int width = (int)(rv.Width * WindowModeScale);
        int height = (int)(rv.Height * WindowModeScale);
        CheckResolution(ref width, ref height);
        return new ResolutionValue(width, height);
    }

    static void CheckResolution(ref int width, ref int height)
    {
        // r is taken from the input and reused in both steps, so capping width first and then
        // height keeps the aspect ratio; the values at each stage are logged.
        var r = (float)width / height;
        Debug.LogError(string.Format("1 w:{0} h:{1} r:{2}",width, height, r));
        if (width > Max_Width)
        {
            width = Max_Width;
            height = (int)(width / r);
        }
        Debug.LogError(string.Format("2 w:{0} h:{1} r:{2}", width, height, r));
        if (height > Max_Height)
        {
            height = Max_Height;
            width = (int)(height * r);
        }
        Debug.LogError(string.Format("3 w:{0} h:{1} r:{2}", width, height, r));
    }


    /// <summary>
    /// 是否是有效分辨率，在屏幕范围内
    /// </summary>
    public static bool CheckValidResolution(ResolutionValue Rv, bool bFullScreen)
    {
        if (!Rv.IsValid())
        {
            return false;
        }

        //窗口分辨率不能太大
        if (bFullScreen == false)
        {
            int tempWidth = Rv.Width;
            int tempHeight = Rv.Height;
            // A window must be strictly smaller than the caps on both axes. On a screen of
            // 1920x1080 or larger, 1920x1080 is rejected as a window but accepted full screen.
            if (tempWidth >= Max_Width || tempHeight >= Max_Height)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 根据key获得分辨率进行返回
    /// </summary>
    public static ResolutionValue GetResolutionValue(string Key)
    {
        if (m_DictKeyToResolution.Count == 0)
        {
            InitDictResolution();
        }
        ResolutionValue result = new ResolutionValue();
        // If initialization still found nothing, the default ResolutionValue is returned. An
        // unknown key falls back to the current screen size.
        if (m_DictKeyToResolution.Count != 0)
        {
            if (m_DictKeyToResolution.ContainsKey(Key))
            {
                result = m_DictKeyToResolution[Key];
            }
            else
            {
                result = GetSystemScreenSize();
            }
        }
        return result;
    }

    /// <summary>
    /// 根据分辨率等级获取ResolutionKey
    /// </summary>
    public static string GetResolutionByLevel(int ResolutionLevel)
    {
        // Levels other than 0–2 fall back to level 0. Only a successful InitDictResolution fills
        // this map, and on an empty map the indexer throws KeyNotFoundException.
        if (m_DictLevelToResolution.ContainsKey(ResolutionLevel))
        {
            return m_DictLevelToResolution[ResolutionLevel];
        }
        return m_DictLevelToResolution[0];
    }
}
