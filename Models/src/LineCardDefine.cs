/*
 * Line card definition tied to LineCardDefines.json; Icon defaults to empty, while SpriteAtlas
 * stays null unless it is set.
 */
using Common;

namespace Models
{
    [DefineAttribute("LineCardDefines.json")]
    public class LineCardDefine : Define
    {
        public string Icon { get; set; }
        public string SpriteAtlas { get; set; }

        public LineCardDefine()
        {
            Icon = string.Empty;
        }
    }
}
