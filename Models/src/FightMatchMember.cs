/*
 * Holds one player waiting in a fight match. Only the user id, player info and wait start time are
 * serialized. The rating fields and the computed values are left out of both MessagePack and JSON.
 */
using System;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class FightMatchMember
    {
        [Key(0)]
        public int UserId { get; set; }

        [Key(2)]
        public PlayerInfo Info { get; set; }

        [Key(3)]
        public DateTime StartTime { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int ScoreLevel { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int Division { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int DivisionLevel { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public bool IsRobot => UserIdHelper.IsRobot(UserId);

        /// <summary>
        /// Seconds since StartTime by the local clock, recomputed on every read;
        /// FightMatchRound.MaxElapsedTime takes the largest of these.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public double ElapsedTime => (DateTime.Now - StartTime).TotalSeconds;
    }
}
