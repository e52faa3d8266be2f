/*
 * Turns "[/name]" tags in text into "<t=1,SpriteName>" sprite markup, using a
 * placeholder-to-sprite table read from config when the class is first used. GetPlaceholder does
 * the reverse lookup from a sprite name to its placeholder text.
 */
using System.Linq;
using Common;
using Models;
using System.Text;
using System.Text.RegularExpressions;

public static class EmojiParse
{
    private static readonly EmojiPlaceholder[] emojiPlaceholders;
    private static readonly Regex _regex;

    static EmojiParse()
    {
        // The lazy match ends at the first ']', so "[/a][/b]" yields two matches, "a" and "b".
        _regex = new Regex(@"\[/(.+?)\]", RegexOptions.Singleline);
        emojiPlaceholders = Singleton<ConfigManager>.Instance.Get<EmojiPlaceholder[]>("EmojiPlaceholder.json");
    }

    public static string GetPlaceholder(string emoji)
    {
        // SingleOrDefault throws if two entries share the same SpriteName. It returns null when
        // there is no match.
        var entry = emojiPlaceholders.Where(a => a.SpriteName == emoji).SingleOrDefault();
        return entry != null ? entry.Placeholder : null;
    }

    public static string ParsePlaceholders(string sourceString)
    {
        var matches = _regex.Matches(sourceString);
        // The builder is only created once a known placeholder is found, so text with no known
        // tags comes back as the same string.
        StringBuilder sb = null;
        var parsedStringLength = 0;
        var index = 0;
        var length = matches.Count;
        for (var a = 0; a < length; a++)
        {
            var match = matches[a];
            var placeholder = match.Groups[1].Value;
            var emojiInfo = emojiPlaceholders.Where(aa => aa.Placeholder == placeholder).SingleOrDefault();
            // An unknown tag does not move index, so it is copied unchanged with the next stretch
            // of text. For example, "hi[/smile]!" with smile mapped to s1 becomes "hi<t=1,s1>!".
            if (emojiInfo != null)
            {
                if (sb == null)
                {
                    sb = new StringBuilder();
                }

                var beforeEmojiString = sourceString.Substring(index, match.Index - index);
                sb.Append(beforeEmojiString);
                sb.Append("<t=1,");
                sb.Append(emojiInfo.SpriteName);
                sb.Append(">");
                parsedStringLength += beforeEmojiString.Length;
                index = match.Index + match.Length;
            }
        }

        if (sb != null)
        {
            // Appends whatever follows the last replaced tag.
            if (index < sourceString.Length)
            {
                sb.Append(sourceString.Substring(index, sourceString.Length - index));
            }

            return sb.ToString();
        }

        return sourceString;
    }
}
