/*
 * Hero definition tied to HeroDefines.json, adding four icon strings that the constructor sets to
 * empty instead of leaving them null.
 */
using Common;

namespace Models
{
    [DefineAttribute("HeroDefines.json")]
    public class HeroDefine : Define
    {
        public string Icon { get; set; }
        public string CircularIcon { get; set; }
        public string BigIcon { get; set; }
        public string LargeIcon { get; set; }

        public HeroDefine()
        {
            Icon = string.Empty;
            CircularIcon = string.Empty;
            BigIcon = string.Empty;
            LargeIcon = string.Empty;
        }
    }
}
