/*
 * Writes a Room as an eight-element MessagePack array of TeamCount, MemberCountPerTeam, Id, three
 * name strings, the Teams array and the Option, and rebuilds it from that array. A null Room is
 * written as nil and read back as null. Teams and Option go through formatters supplied by the
 * resolver, so the nested team, member and option layouts are decided there.
 */
namespace AppCore.Formatters.Models
{
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class RoomFormatter : IMessagePackFormatter<global::Models.Room>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Room value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(8);
            writer.Write(value.TeamCount);
            writer.Write(value.MemberCountPerTeam);
            // Id is the only long here and is read back with ReadInt64 at index 2.
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SchemeName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.VoiceName, options);
            // Teams is written as given. Nothing here checks that its length matches TeamCount or
            // that each team holds MemberCountPerTeam members.
            formatterResolver.GetFormatterWithVerify<global::Models.RoomTeam[]>().Serialize(ref writer, value.Teams, options);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Serialize(ref writer, value.Option, options);
        }
        
        public global::Models.Room Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __TeamCount__ = default(int);
            var __MemberCountPerTeam__ = default(int);
            var __Id__ = default(long);
            var __SchemeName__ = default(string);
            var __MapName__ = default(string);
            var __VoiceName__ = default(string);
            var __Teams__ = default(global::Models.RoomTeam[]);
            var __Option__ = default(global::Models.RoomOption);
            // Example: an array of only two elements, 4 and 2, sets TeamCount to 4 and
            // MemberCountPerTeam to 2. It leaves Id at 0 and the three names, Teams and Option at
            // null.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __TeamCount__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MemberCountPerTeam__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Id__ = reader.ReadInt64();
                        break;
                    case 3:
                        __SchemeName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __VoiceName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __Teams__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomTeam[]>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __Option__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The Room constructor receives the two counts read at indexes 0 and 1, which are 0
            // when the data had fewer elements. Right after construction every property, Teams and
            // Option included, is overwritten from the locals. Whatever the constructor set for
            // them is replaced by the value read, or by null if that index was missing.
            var ____result = new global::Models.Room(__TeamCount__, __MemberCountPerTeam__);
            ____result.TeamCount = __TeamCount__;
            ____result.MemberCountPerTeam = __MemberCountPerTeam__;
            ____result.Id = __Id__;
            ____result.SchemeName = __SchemeName__;
            ____result.MapName = __MapName__;
            ____result.VoiceName = __VoiceName__;
            ____result.Teams = __Teams__;
            ____result.Option = __Option__;
            return ____result;
        }
    }
}
