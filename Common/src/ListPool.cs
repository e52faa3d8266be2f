/*
 * Each T has one shared Instance holding a stack of lists behind a lock. Rent pops a list, or
 * makes a new one when the stack is empty.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Returned lists are cleared and handed out again.
    /// </summary>
    public class ListPool<T>
    {
        public static ListPool<T> Instance { get; } = new ListPool<T>();

        private readonly Stack<List<T>> _lists = new Stack<List<T>>();

        public List<T> Rent()
        {
            lock (_lists)
            {
                return _lists.Count > 0 ? _lists.Pop() : new List<T>();
            }
        }

        public void Return(List<T> list)
        {
            // Clearing happens before the lock is taken. A list returned twice sits on the stack
            // twice, so two later renters would share it.
            list.Clear();

            lock (_lists)
            {
                _lists.Push(list);
            }
        }
    }
}
