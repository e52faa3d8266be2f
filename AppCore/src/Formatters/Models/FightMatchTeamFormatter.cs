/*
 * Wraps a FightMatchTeam's list of FightMatchGroup values in a one-element array, mirroring the
 * group formatter one level up. The group list is written through the resolver, which in turn
 * writes each group's member list. A team's whole membership is thus nested under this single
 * slot.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class FightMatchTeamFormatter : IMessagePackFormatter<global::Models.FightMatchTeam>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchTeam value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null Groups list is handed to the list formatter as is, not turned into an empty
            // list here.
            resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchGroup>>().Serialize(ref writer, value.Groups, options);
        }

        public global::Models.FightMatchTeam Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            System.Collections.Generic.List<global::Models.FightMatchGroup> groups = default;

            // Index 0 fills Groups; an empty outer array leaves it null, and extra elements are
            // skipped.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        groups = resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchGroup>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.FightMatchTeam()
            {
                Groups = groups,
            };
        }
    }
}
