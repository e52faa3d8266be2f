/*
 * Serializes a FightMatchRound as a five-element array: the team list, the map name, then three
 * integer counts for teams, members per team and maximum total members. The team list nests
 * FightMatchTeam, which nests groups and then members, each resolved from the options' resolver.
 * One call here therefore writes the whole round tree.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class FightMatchRoundFormatter : IMessagePackFormatter<global::Models.FightMatchRound>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchRound value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(5);
            // The nested tree is written before the scalar counts. The counts are written as
            // stored and are not checked against the list's actual size.
            resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchTeam>>().Serialize(ref writer, value.Teams, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
            writer.Write(value.TeamCount);
            writer.Write(value.MemberCountPerTeam);
            writer.Write(value.MaxTotalMemberCount);
        }

        public global::Models.FightMatchRound Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            System.Collections.Generic.List<global::Models.FightMatchTeam> teams = default;
            System.String mapName = default;
            int teamCount = default;
            int memberCountPerTeam = default;
            int maxTotalMemberCount = default;

            // Reading follows the same order: index 0 restores the nested teams, 1 the map name,
            // and 2 to 4 the counts. For example, a three-element array yields Teams, MapName and
            // TeamCount, while MemberCountPerTeam and MaxTotalMemberCount stay 0. Elements beyond
            // index 4 are skipped.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        teams = resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchTeam>>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        mapName = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        teamCount = reader.ReadInt32();
                        continue;
                    case 3:
                        memberCountPerTeam = reader.ReadInt32();
                        continue;
                    case 4:
                        maxTotalMemberCount = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.FightMatchRound()
            {
                Teams = teams,
                MapName = mapName,
                TeamCount = teamCount,
                MemberCountPerTeam = memberCountPerTeam,
                MaxTotalMemberCount = maxTotalMemberCount,
            };
        }
    }
}
