/*
 * Holds the two database names, which Init sets, and the fixed table names that the models use.
 */
namespace Models
{
    public static class DbConfig
    {
        /// <summary>
        /// The private setters mean only Init can change these names, and until it runs both stay
        /// null.
        /// </summary>
        public static string DefaultDatabase { get; private set; }

        public static string LogDatabase { get; private set; }

        /// <summary>
        /// Takes both values as given with no checks, and a second call overwrites both names.
        /// </summary>
        public static void Init(string defaultDatabase, string logDatabase)
        {
            DefaultDatabase = defaultDatabase;
            LogDatabase = logDatabase;
        }

        /// <summary>
        /// Because these are const, the strings are copied into calling code when it is compiled,
        /// so changing one means rebuilding the callers.
        /// </summary>
        public static class Table
        {
            public const string Account = "account";

            public const string CoinLog = "coinlog";

            public const string DiamondLog = "diamondlog";

            public const string OperationLog = "operationlog";

            public const string FightLog = "fightlog";

            public const string PropsSkillLog = "propsskilllog";

            public const string OnlineLog = "onlinelog";

            public const string DurationLog = "durationlog";

            /// <summary>
            /// The constant and the table have different names here: code uses RechargeOrder, but
            /// the table is called order.
            /// </summary>
            public const string RechargeOrder = "order";

            public const string PlayerBaseInfo = "playerbaseinfo";

            public const string Schedule = "schedule";

            public const string Mission = "mission";

            public const string MailPool = "mailpool";

            public const string Mail = "mail";

            public const string Hero = "hero";

            public const string Friend = "friend";

            public const string Material = "material";

            public const string FightReplyRecords = "fightreplyrecords";

            public const string Block = "block";

            public const string ComplainRecord = "complainrecords";

            public const string LastWeekScoreRank = "lastweekscorerank";

            public const string LastSeasonDivisionRank = "lastseasondivisionrank";
        }
    }
}
