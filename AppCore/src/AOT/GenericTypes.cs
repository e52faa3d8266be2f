/*
 * Declares properties whose types are concrete generic instantiations, and holds no logic: lists
 * of four vector types, plus four dictionary formatters for missions, mails, heroes and materials.
 */
using System.Collections.Generic;
using MessagePack.Formatters;
using UnityEngine;

namespace AppCore.AOT
{
    public class GenericTypes
    {
        public List<UnityEngine.Vec2> Vec2List { get; set; }
        public List<UnityEngine.Vec3> Vec3List { get; set; }
        public List<UnityEngine.Vector2> Vector2List { get; set; }
        public List<Vector3> Vector3List { get; set; }
        /// <summary>
        /// The key type of each formatter matches its dictionary type: string with the string-keyed
        /// dictionary, int and long likewise.
        /// </summary>
        public GenericDictionaryFormatter<string, Models.Mission, global::Common.StrKeySyncDictionary<Models.Mission>> Missions { get; set; }
        public GenericDictionaryFormatter<int, Models.Mail, global::Common.IntKeySyncDictionary<Models.Mail>> Mails { get; set; }
        public GenericDictionaryFormatter<string, Models.Hero, global::Common.StrKeySyncDictionary<Models.Hero>> Heros { get; set; }
        public GenericDictionaryFormatter<long, Models.Material, global::Common.LongKeySyncDictionary<Models.Material>> Materials { get; set; }
    }
}
