// Stand-in for the EmojiText component: a Text whose emoji tags (e.g. <t=2,2>) stay in the text, as nothing is drawn.
namespace EmojiText
{
    public class EmojiText : UnityEngine.UI.Text { }
}
