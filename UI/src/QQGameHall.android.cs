/*
 * Init ignores procPara, and both Init and Uninit do nothing.
 */
using UnityEngine;

public static class QQGameHall
{
    public static void Init(string procPara)
    {
    }

    public static void Uninit()
    {
    }
}
