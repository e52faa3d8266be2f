/*
 * Loads first-name and last-name lists from JSON config at Start and composes random names from
 * them, while Stop releases nothing.
 */
using Common;

namespace Models
{
    public class NameLibrary : Singleton<NameLibrary>
    {
        public string[] FirstNames { get; private set; }

        public string[] LastNames { get; private set; }

        public void Start()
        {
            FirstNames = ConfigManager.Instance.Get<string[]>("FirstNames.json");
            LastNames = ConfigManager.Instance.Get<string[]>("LastNames.json");
        }

        public void Stop()
        {

        }

        /// <summary>
        /// Start must run first, since both arrays stay null until then. The result joins one first
        /// name, one last name and a number from Next(100, 1000) with no separator.
        /// </summary>
        public string RandName()
        {
            var firstName = FirstNames[SafeRandom.Instance.Next(0, FirstNames.Length)];
            var lastName = LastNames[SafeRandom.Instance.Next(0, LastNames.Length)];
            return $"{firstName}{lastName}{SafeRandom.Instance.Next(100, 1000)}";
        }
    }
}
