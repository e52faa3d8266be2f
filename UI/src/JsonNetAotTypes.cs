/*
 * Referencing StringEnumConverter through AotHelper in Awake keeps that converter available in AOT
 * builds.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Utilities;
using Newtonsoft.Json.Serialization;

/// <summary>
/// AOT静态注册全局，避免运行时动态生成类型导致crash
/// </summary>
public class JsonNetAotTypes : MonoBehaviour
{
    void Awake()
    {
        AotHelper.EnsureType<StringEnumConverter>();
    }
}
