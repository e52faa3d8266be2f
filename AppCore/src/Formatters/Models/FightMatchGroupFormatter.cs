/*
 * Wraps a FightMatchGroup's member list in a one-element MessagePack array and unwraps it on read.
 * The list and each FightMatchMember inside it are handled by formatters from the options'
 * resolver. This class adds only the outer array and the nil check.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class FightMatchGroupFormatter : IMessagePackFormatter<global::Models.FightMatchGroup>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchGroup value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            // The single slot holds the whole list, so the outer header stays at one however many
            // members the group has.
            writer.WriteArrayHeader(1);
            resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchMember>>().Serialize(ref writer, value.Members, options);
        }

        public global::Models.FightMatchGroup Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            System.Collections.Generic.List<global::Models.FightMatchMember> members = default;

            // Only index 0 is read; with an empty array Members stays null, and extra elements are
            // skipped.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        members = resolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchMember>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.FightMatchGroup()
            {
                Members = members,
            };
        }
    }
}
