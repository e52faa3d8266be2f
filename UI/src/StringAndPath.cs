/*
 * Collects static helpers for rich-text colouring, random nicknames, path and file queries, Unix
 * time conversion and MD5 hashing. DebugHelp.Colour builds colour tags through
 * StringUtils.GetColorString, which encodes the colour with GetColorEncode and ColorToInt.
 * GetStringBuilder hands out one shared StringBuilder, which GetFullPathParent also uses, so a
 * result must be read before the next call. Most path helpers are thin wrappers over System.IO
 * Path, File and Directory, and ToResourcesPath depends on ToAssetsPath normalising separators
 * first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections.Generic;

public static class DebugHelp
{
    public static string Colour(string str, params object[] datas)
    {
        var strList = new List<object>();
        var preStr = "";
        // datas is read as (text, Color) pairs: even slots hold text and odd slots are cast to
        // Color, throwing if they are not one. Each pair becomes one format argument. For example,
        // Colour("{0} hit {1}", "A", Color.red, "B", Color.blue) gives "<color=#FF0000FF>A</color>
        // hit <color=#0000FFFF>B</color>". A trailing text with no colour is dropped.
        for (int i = 0; i < datas.Length; i++)
        {
            if (i % 2 == 0)
            {
                preStr = datas[i].ToString();
            }
            else
            {
                Color color = (Color)datas[i];
                strList.Add(StringUtils.GetColorString(preStr, color));
                preStr = string.Empty;
            }
        }

        return string.Format(str, strList.ToArray());
    }
}

public static class StringUtils
{
    private const string ResourcesRootPath = "Assets/Resources/";

    /// <summary>
    /// A single instance is reused by every caller. Each GetStringBuilder call clears it, which
    /// wipes any text a previous caller has not yet turned into a string.
    /// </summary>
    private static StringBuilder m_StringBuilder;

    /// <summary>
    /// 名字(Min=1,Max=3)+序列号(100-899)
    /// </summary>
    /// <returns></returns>
    public static string RandomNickname(TextAsset FirstNames, TextAsset LastNames)
    {
        // Splitting on '\n' leaves '\r' on lines from CRLF files; both are stripped from the
        // joined name below.
        string[] First = FirstNames.text.Split('\n');
        string[] Last = LastNames.text.Split('\n');
        int FI = UnityEngine.Random.Range(0, First.Length);
        int LI = UnityEngine.Random.Range(0, Last.Length);

        var name = First[FI] + Last[LI];
        name = name.Replace("\n", "").Replace("\r", "");

        // This reseeds Unity's global Random from the seconds elapsed today, which also changes
        // every later Random call in the game. Range's upper bound is exclusive, so the serial
        // number is 100 to 899.
        UnityEngine.Random.InitState((int)System.DateTime.Now.TimeOfDay.TotalSeconds);
        int serialNum = UnityEngine.Random.Range(100, 900);
        return name + serialNum;
    }


    public static StringBuilder GetStringBuilder()
    {
        if (m_StringBuilder == null)
        {
            m_StringBuilder = new StringBuilder();
        }

        if (m_StringBuilder.Length > 0)
        {
            m_StringBuilder.Remove(0, m_StringBuilder.Length);
        }

        return m_StringBuilder;
    }

    /// <summary>
    /// 获取游戏物体路径
    /// </summary>
    /// <param name="GO"></param>
    /// <returns></returns>
    public static string GetFullPathParent(GameObject GO)
    {
        StringBuilder sb = GetStringBuilder();
        // The object comes first and then each parent upward, each followed by "/", so Button
        // under Panel under Root gives "Button/Panel/Root/".
        sb.Append(GO.name);
        sb.Append("/");
        Transform item = GO.transform;
        while (item.parent != null)
        {
            sb.Append(item.parent.gameObject.name);
            sb.Append("/");
            item = item.parent;
        }
        return sb.ToString();
    }


    /// <summary>
    /// 获取一个文件的后缀名，带 .
    /// </summary>
    /// <returns></returns>
    public static string GetFileExtension(string file)
    {
        return Path.GetExtension(file);
    }

    public static string RemoveExtFileName(string path)
    {
        // Null or empty input gives "". The cut is at the last dot, so "Cube.prefab" gives "Cube"
        // and "a.tar.gz" gives "a.tar".
        if (string.IsNullOrEmpty(path))
        {
            return "";
        }
        int index = path.LastIndexOf(".");
        if (index < 0)
        {
            return path;
        }
        return path.Substring(0, index);
    }

    /// <summary>
    ///  修改文件的后缀名
    /// </summary>
    /// <param name="file">目标文件</param>
    /// <param name="extension">你想改为的后缀名，带 .</param>
    /// <returns></returns>
    public static string ChangeFileExtension(string file, string extension)
    {
        return Path.ChangeExtension(file, extension);
    }

    public static string GetFileNameWithoutExtension(string file)
    {
        return Path.GetFileNameWithoutExtension(file);
    }

    /// <summary>
    /// 由 Asset 路径获取 Resources 的路径
    /// 例如 Assets/Resources/Perfabs/UI/Cube.prefab  的相对路径为   Perfabs/UI/Cube.prefab
    /// </summary>
    public static string ToResourcesPath(string file)
    {
        file = ToAssetsPath(file);
        // Every occurrence of "Assets/Resources/" is removed after separators are normalised, so
        // "Assets/Resources/UI/Cube.prefab" gives "UI/Cube.prefab".
        return file.Replace(ResourcesRootPath, string.Empty);
    }

    /// <summary>
    /// 获取一个文件的名称
    /// 路径可以不存在，文件也可以不存在
    /// </summary>
    public static string GetFileName(string file)
    {
        return Path.GetFileName(file);
    }

    /// <summary>
    /// 一个目录要么是一个文件的父节点，要么是一个目录的父节点，要么裸着不动
    /// 什么时候会用到返回false的情况呢？ Create菜单中
    /// </summary>
    /// <param name="file">不一定存在的路径</param>
    public static bool IsDirectory(string file)
    {
        return DirectoryExists(file);
    }

    /// <summary>
    /// 路径一定是文件，同样也不一定非得存在
    /// </summary>
    /// <param name="file">不一定存在的路径</param>
    public static bool IsFile(string file)
    {
        return FileExists(file);
    }

    /// <summary>
    /// 获取目录下所有文件
    /// 如果传入路径是文件夹
    /// </summary>
    /// <param name="file">目标路径</param>
    public static string[] GetDirectoryFiles(string file)
    {
        if (Directory.Exists(file))
        {
            // The search is recursive. A file path returns a one-element array, and a path that is
            // neither a file nor a directory returns null.
            return Directory.GetFiles(file, "*.*", SearchOption.AllDirectories);
        }
        else if (File.Exists(file))
        {
            return new[] { file };
        }
        return null;
    }

    /// <summary>
    /// 获取目录一级文件
    /// 如果传入路径是文件夹
    /// </summary>
    /// <param name="file">目标路径</param>
    public static string[] GetDirectoryFilesAtTop(string file)
    {
        if (Directory.Exists(file))
        {
            return Directory.GetFiles(file, "*.*", SearchOption.TopDirectoryOnly);
        }
        else if (File.Exists(file))
        {
            return new[] { file };
        }
        return null;
    }

    /// <summary>
    /// 获取目录一级子文件夹
    /// 如果传入路径是文件夹
    /// </summary>
    /// <param name="file">目标路径</param>
    public static string[] GetDirectoryDirsAtTop(string file)
    {
        if (Directory.Exists(file))
        {
            return Directory.GetDirectories(file, "*.*", SearchOption.TopDirectoryOnly);
        }
        else if (File.Exists(file))
        {
            // A file path returns the file itself, even though this method otherwise lists
            // directories.
            return new[] { file };
        }
        return null;
    }

    public static bool DirectoryExists(string file)
    {
        return Directory.Exists(file);
    }

    public static bool FileExists(string file)
    {
        return File.Exists(file);
    }

    /// <summary>
    /// 将全路径转为相对于 Unity 根目录的相对路径, 大小写敏感
    /// </summary>
    /// <param name="file">目标文件</param>
    public static string ToAssetsPath(string file)
    {
        // Application.dataPath ends in "/Assets", so with dataPath "/proj/Assets",
        // "/proj/Assets/Res/a.png" becomes "Assets/Res/a.png". The match is case-sensitive.
        return file.Replace("\\", "/").Replace(Application.dataPath, "Assets");
    }

    /// <summary>
    /// 将相对于 Unity 根目录的相对路径 转为全路径
    /// </summary>
    /// <param name="file">目标文件</param>
    public static string AssetPathToWholePath(string file)
    {
        // This removes only the leading "Assets" from the path.
        string path = file.Replace("\\", "/");
        // For example, "Assets/UI/a.png" becomes dataPath + "/UI/a.png".
        if (path.StartsWith("Assets")) path = path.Substring("Assets".Length);
        return Application.dataPath + path;
    }

    /// <summary>
    /// 拼接文件的完整路径
    /// </summary>
    public static string CombineFilePaht(string file1, string file2)
    {
        return Path.Combine(file1, file2);
    }

    public static string GetFileDirectoryName(string file1)
    {
        return Path.GetDirectoryName(file1);
    }

    public static string GetColorString(string text, Color color)
    {
        return string.Format("<color={0}>{1}</color>", GetColorEncode(color), text);
    }

    public static string GetColorEncode(Color color)
    {
        var encodeInt = ColorToInt(color);
        return "#" + encodeInt.ToString("X8");
    }

    public static int ColorToInt(Color color)
    {
        // Each channel is scaled to 0 to 255 and packed as RGBA with red in the top byte. Opaque
        // red (1,0,0,1) gives 0xFF0000FF, which is negative as an int but prints as "FF0000FF"
        // under X8. Channel values outside 0 to 1 spill into neighbouring bytes.
        return 0 | Mathf.RoundToInt(color.r * 255) << 24 | Mathf.RoundToInt(color.g * 255) << 16 | Mathf.RoundToInt(color.b * 255) << 8 | Mathf.RoundToInt(color.a * 255);
    }

    /// <summary>
    /// 获取当前系统的时间
    /// </summary>
    /// <returns></returns>
    public static System.DateTime GetCurrentDateTime()
    {
        // DateTime.Now is already local, and ToLocalTime returns a local value unchanged.
        return System.DateTime.Now.ToLocalTime();
    }

    public static long DateTimeToUnixTimestamp(DateTime dateTime)
    {
        // The epoch is built with the same Kind as the input, so the subtraction is a plain tick
        // difference. A local input therefore counts from local 1970 midnight. Convert.ToInt64
        // rounds to the nearest second.
        var start = new DateTime(1970, 1, 1, 0, 0, 0, dateTime.Kind);
        return Convert.ToInt64((dateTime - start).TotalSeconds);
    }

    public static long GetNowUnixTimestamp()
    {
        return DateTimeToUnixTimestamp(DateTime.UtcNow);
    }

    /// <summary>
    /// 把unix时间戳long类型转换为转为DateTime日期，其中参数是10位数值的时间戳
    /// </summary>
    /// 1489511275==>2017/3/14 20:07:55
    /// <param name="timestamp"></param>
    /// <returns></returns>
    public static System.DateTime UnixTimestampToDateTime(long timestamp)
    {
        // The 1970 epoch is converted to local time first, so the result is a local DateTime.
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timestamp);
    }

    public static System.DateTime UnixTimestampToDateTime(int timestamp)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timestamp);
    }

    /// <summary>
    /// 把unix时间戳float类型（秒）转换为DateTime日期
    /// </summary>
    /// <param name="timestamp"></param>
    /// <returns></returns>
    public static System.DateTime UnixTimestampToDateTime(float timestamp)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timestamp);
    }

    public static System.DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // A DateTime built with this constructor has Kind Unspecified, which ToLocalTime treats as
        // UTC.
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        return startTime.AddSeconds(unixTimeStamp).ToLocalTime();
    }

    public static string BuildFileMd5(string filename)
    {
        var md5 = new MD5CryptoServiceProvider();
        string fileMd5 = null;
        // Any failure to open or read the file is logged, and null is returned instead of a hash.
        try
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                fileMd5 = FormatMD5(md5.ComputeHash(fs));
            }
        }
        catch (System.Exception ex)
        {

            Debug.LogError(ex);
        }

        return fileMd5;
    }

    public static string BuildFileMd5(byte[] file)
    {
        var md5 = new MD5CryptoServiceProvider();
        return FormatMD5(md5.ComputeHash(file));
    }

    public static string FormatMD5(byte[] data)
    {
        // The hash becomes lowercase hex with no dashes, which is 32 characters for MD5.
        return BitConverter.ToString(data).Replace("-", "").ToLower();
    }

    public static string BuildStringMd5(string value)
    {
        // The bytes come from Encoding.Default, so the hash depends on that encoding.
        return BuildFileMd5(Encoding.Default.GetBytes(value));
    }
}
