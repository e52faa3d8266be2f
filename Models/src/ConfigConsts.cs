/*
 * File names of the JSON configuration tables, kept as constants so that every loader and lookup
 * uses the same spelling of each table name.
 */
namespace Models
{
    /// <summary>
    /// Because these are const strings, their values are copied into calling assemblies at compile
    /// time, so changing a name means rebuilding every assembly that uses it, not only this one.
    /// </summary>
    public static class ConfigConsts
    {
        public const string ErrorCode = "ErrorCode.json";
        public const string Maps = "Maps.json";
        public const string Misc = "Misc.json";
        public const string FirstNames = "FirstNames.json";
        public const string LastNames = "LastNames.json";
        public const string HeadIcons = "HeadIcons.json";
        public const string Mission = "Mission.json";
        public const string PlayerLevelLibrary = "PlayerLevelLibrary.json";
        public const string FriendEvolutions = "FriendEvolutions.json";
        public const string FriendPhylogenyMatrix = "FriendPhylogenyMatrix.json";
        public const string RoomSchemes = "RoomSchemes.json";
        public const string ScoreTable = "ScoreTable.json";
        public const string DivisionTable = "DivisionTable.json";
        public const string DivisionNames = "DivisionNames.json";
        public const string DivisionLevelNames = "DivisionLevelNames.json";
        public const string IllegalKeywords = "IllegalKeywords.json";
        public const string ChatPhrases = "ChatPhrases.json";
        public const string EmojiPlaceholder = "EmojiPlaceholder.json";
    }
}
