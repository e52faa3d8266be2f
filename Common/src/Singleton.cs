using System;

namespace Common
{
    /// <summary>
    /// Lazy process-wide instance, created on first use with the parameterless constructor.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T());

        public static T Instance => _instance.Value;
    }
}
