/*
 * Encodes a FightContext as a twelve-element array. Its positions carry sync id, user id, union,
 * max combo count, combo count, the list of prop skill states, silence duration in milliseconds,
 * nickname, head icon, Sex, score and division experience. The skill list is delegated to the
 * resolver's List<PropsSkillStatus> formatter, which in turn needs a formatter for each element.
 * Serialize and Deserialize share only the index order.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class FightContextFormatter : IMessagePackFormatter<global::Models.FightContext>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightContext value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            // Twelve matches the number of writes that follow; adding a field means raising this
            // number and adding a case in Deserialize at the same index.
            writer.WriteArrayHeader(12);
            // SyncId is a long and is read back with ReadInt64 at index 0; the writer picks the
            // smallest MessagePack integer encoding, so small ids take few bytes.
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.MaxComboxCount);
            writer.Write(value.ComboxCount);
            // A null list is handed to the list formatter as is. The list's own length does not
            // change this array's header, because the whole list is one nested element.
            resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PropsSkillStatus>>().Serialize(ref writer, value.PropsSkillsStatus, options);
            writer.Write(value.SilenceDurationMs);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Nickname, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Score);
            writer.Write(value.DivisionExp);
        }

        public global::Models.FightContext Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            long syncId = default(long);
            int userId = default(int);
            int union = default(int);
            int maxCombo = default(int);
            int combo = default(int);
            List<PropsSkillStatus> props = default(List<PropsSkillStatus>);
            int silence = default(int);
            string nick = default(string);
            string head = default(string);
            Sex sex = default(Sex);
            int score = default(int);
            int div = default(int);

            // Locals are filled in index order and copied into the object after the loop. A
            // shorter array leaves the tail fields at their defaults; for example, a ten-element
            // array gives Score and DivisionExp of 0.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        syncId = reader.ReadInt64();
                        continue;
                    case 1:
                        userId = reader.ReadInt32();
                        continue;
                    case 2:
                        union = reader.ReadInt32();
                        continue;
                    case 3:
                        maxCombo = reader.ReadInt32();
                        continue;
                    case 4:
                        combo = reader.ReadInt32();
                        continue;
                    case 5:
                        props = resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PropsSkillStatus>>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        silence = reader.ReadInt32();
                        continue;
                    case 7:
                        nick = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 8:
                        head = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 9:
                        sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 10:
                        score = reader.ReadInt32();
                        continue;
                    case 11:
                        div = reader.ReadInt32();
                        continue;
                    // Indices from 12 upward are skipped one whole element at a time, including
                    // any nested arrays or maps.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            return new global::Models.FightContext()
            {
                SyncId = syncId,
                UserId = userId,
                Union = union,
                MaxComboxCount = maxCombo,
                ComboxCount = combo,
                PropsSkillsStatus = props,
                SilenceDurationMs = silence,
                Nickname = nick,
                HeadIcon = head,
                Sex = sex,
                Score = score,
                DivisionExp = div,
            };
        }
    }
}
