namespace Common
{
    /// <summary>
    /// Handle of a coroutine started by LogicCoroutineManager.
    /// </summary>
    public interface ILogicCoroutine
    {
    }
}
