/*
 * Encodes one PropsSkillStatus as a six-element array: sync id, user id, define name, skill entity
 * id, fired count and remaining milliseconds. Values of this type appear as list elements inside
 * FightContext, where the resolver's list formatter looks up a formatter for each element. Only
 * the define name goes through the resolver; the numeric fields are written and read directly with
 * width-specific reader calls.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class PropsSkillStatusFormatter : IMessagePackFormatter<global::Models.PropsSkillStatus>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.PropsSkillStatus value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.DefineName, options);
            // SkillEntityId is written from a ushort with a compact integer encoding and read back
            // with ReadUInt16.
            writer.Write(value.SkillEntityId);
            writer.Write(value.FiredCount);
            writer.Write(value.RemainMilliseconds);
        }

        public global::Models.PropsSkillStatus Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            long syncId = default(long);
            int userId = default(int);
            string defineName = default(string);
            ushort skillEntityId = default(ushort);
            int firedCount = default(int);
            int remainMilliseconds = default(int);

            // ReadUInt16 at index 3 throws if the stored number is negative or above 65535, and
            // ReadInt64 at index 0 accepts any integer encoding that fits a long.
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
                        defineName = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        skillEntityId = reader.ReadUInt16();
                        continue;
                    case 4:
                        firedCount = reader.ReadInt32();
                        continue;
                    case 5:
                        remainMilliseconds = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Fields absent from a short array keep their defaults; for example, a four-element
            // array gives FiredCount and RemainMilliseconds of 0.
            return new global::Models.PropsSkillStatus()
            {
                SyncId = syncId,
                UserId = userId,
                DefineName = defineName,
                SkillEntityId = skillEntityId,
                FiredCount = firedCount,
                RemainMilliseconds = remainMilliseconds,
            };
        }
    }
}
