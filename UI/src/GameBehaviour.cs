using UnityEngine;

/// <summary>
/// 项目的 MonoBehaviour 基类，Unity 消息可被子类重写
/// </summary>
public class GameBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Reset()
    {
    }
}
