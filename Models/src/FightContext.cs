/*
 * Holds one fighter's state for a fight as a MessagePack object with integer keys 0 to 11.
 * Properties marked ClientSyncMember also take part in client sync through IClientSyncObject.
 * Properties marked IgnoreMember, such as the deadlines and counters, are left out of
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class FightContext : IClientSyncObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each key number fixes the field's position in the MessagePack data, so renumbering or
        /// reusing a key breaks reading data that was serialized earlier.
        /// </summary>
        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [ClientSyncMember]
        [Key(2)]
        public int Union { get; set; }
        
        [ClientSyncMember]
        [Key(3)]
        public int MaxComboxCount { get; set; }

        [ClientSyncMember]
        [Key(4)]
        public int ComboxCount { get; set; }

        /// <summary>
        /// This property is serialized, but unlike the ones around it, it is not marked
        /// ClientSyncMember.
        /// </summary>
        [Key(5)]
        public List<PropsSkillStatus> PropsSkillsStatus { get; set; }      
        
        [ClientSyncMember]
        [Key(6)]
        public int SilenceDurationMs { get; set; }
        
        [Key(7)]
        public string Nickname { get; set; }

        [Key(8)]
        public string HeadIcon { get; set; }

        [Key(9)]
        public Sex Sex { get; set; }

        [Key(10)]
        public int Score { get; set; }

        [Key(11)]
        public int DivisionExp { get; set; }

        [IgnoreMember]
        public DateTime ComboxDeadline { get; set; }

        [IgnoreMember]
        public int ErasedCellsCount { get; set; }

        [IgnoreMember]
        public DateTime SilenceDeadline { get; set; }
        
        [IgnoreMember]
        public int InvalidCellMaxCountBeforeEscape { get; set; }

        /// <summary>
        /// The constructor sets nothing, so the list and string properties start as null.
        /// </summary>
        public FightContext()
        {

        }
    }
}
