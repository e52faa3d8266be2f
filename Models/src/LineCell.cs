/*
 * Holds one board cell for MessagePack: a validity flag and a definition name, which starts as an
 * empty string and is reset to one, never null.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class LineCell
    {
        [Key(0)] public bool IsValid { get; set; }

        [Key(1)] public string DefineName { get; set; }

        public LineCell()
        {
            DefineName = string.Empty;
        }

        public void Clear()
        {
            IsValid = false;
            DefineName = string.Empty;
        }
    }
}
