/*
 * Stores a FightMatchMember as a four-element array: user id, a slot that is always nil, player
 * info and start time. The nil at index 1 keeps Info at index 2 and StartTime at index 3. The
 * reader matches this by having no case for index 1. Info and the DateTime use resolver
 * formatters, so the options decide how the DateTime is encoded.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class FightMatchMemberFormatter : IMessagePackFormatter<global::Models.FightMatchMember>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchMember value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.UserId);
            // Removing this write would shift Info to index 1, where Deserialize skips it.
            writer.WriteNil();
            resolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
            resolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.StartTime, options);
        }

        public global::Models.FightMatchMember Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            int userId = default(int);
            global::Models.PlayerInfo info = default(global::Models.PlayerInfo);
            DateTime start = default(DateTime);
            start = default(DateTime);

            // Index 1 has no case and falls to the default branch, so whatever value sits there is
            // skipped. A two-element array leaves Info at its default and StartTime at
            // default(DateTime).
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        userId = reader.ReadInt32();
                        continue;
                    case 2:
                        info = resolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        start = resolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            return new global::Models.FightMatchMember()
            {
                UserId = userId,
                Info = info,
                StartTime = start,
            };
        }
    }
}
