// Replacement for ToolGood.Words' IllegalWordsSearch: keyword search and masking over a trie, ignoring case.
using System.Collections.Generic;

namespace ToolGood.Words
{
    public class IllegalWordsSearch
    {
        private class Node
        {
            public readonly Dictionary<char, Node> Next = new Dictionary<char, Node>();
            public bool IsEnd;
        }

        private Node _root = new Node();

        /// <summary>
        /// Replaces the whole keyword set; empty keywords are ignored.
        /// </summary>
        public void SetKeywords(ICollection<string> keywords)
        {
            var root = new Node();
            foreach (var keyword in keywords)
            {
                if (string.IsNullOrEmpty(keyword))
                    continue;
                var node = root;
                foreach (var c in keyword)
                {
                    var key = char.ToLowerInvariant(c);
                    if (!node.Next.TryGetValue(key, out var next))
                        node.Next.Add(key, next = new Node());
                    node = next;
                }
                node.IsEnd = true;
            }
            _root = root;
        }

        public bool ContainsAny(string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (LongestMatch(text, i) > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same length as text: every char covered by some keyword becomes replaceChar, once, even
        /// where matches overlap.
        /// </summary>
        public string Replace(string text, char replaceChar = '*')
        {
            var chars = text.ToCharArray();
            for (int i = 0; i < text.Length; i++)
            {
                var end = i + LongestMatch(text, i);
                for (int j = i; j < end; j++)
                    chars[j] = replaceChar;
            }
            return new string(chars);
        }

        private int LongestMatch(string text, int start)
        {
            var node = _root;
            var length = 0;
            for (int i = start; i < text.Length; i++)
            {
                if (!node.Next.TryGetValue(char.ToLowerInvariant(text[i]), out node))
                    break;
                if (node.IsEnd)
                    length = i - start + 1;
            }
            return length;
        }
    }
}
