/*
 * Singleton that checks text against banned words with ToolGood.Words; Start must run first,
 * because it loads the keyword list from configuration.
 */
using Common;
using ToolGood.Words;

namespace Models
{
    public class IllegalWordManager : Singleton<IllegalWordManager>
    {
        private readonly IllegalWordsSearch _search = new IllegalWordsSearch();

        public void Start()
        {
            var words = ConfigManager.Instance.Get<string[]>("IllegalKeywords.json");
            _search.SetKeywords(words);
        }

        public void Stop()
        {

        }

        public bool Contains(string text)
        {
            return _search.ContainsAny(text);
        }

        public string Replace(string text, string replace = "*")
        {
            // Matches become NUL characters first, and then every NUL becomes replace, which
            // allows a replacement longer than one character.
            return _search.Replace(text, '\0').Replace("\0", replace);
        }
    }
}
