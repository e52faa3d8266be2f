/*
 * Converts a NotifyFireChongLieSkillMsg to and from a three-element MessagePack array: an unsigned
 * 64-bit SkillId, an int Union, and NewGrid. NewGrid is encoded by the resolver's formatter for
 * LineGrid, so this formatter controls only its position at index 2.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace AppCore.Formatters.Models.Msgs
{
    using global::System;
    using global::MessagePack;


    public sealed class NotifyFireChongLieSkillMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyFireChongLieSkillMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFireChongLieSkillMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            // SkillId is written as an unsigned 64-bit value in its most compact form: 7 becomes
            // one byte.
            writer.Write(value.SkillId);
            writer.Write(value.Union);
            // GetFormatterWithVerify fails if no LineGrid formatter is registered with the
            // resolver.
            formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Serialize(ref writer, value.NewGrid, options);
        }

        public global::Models.Msgs.NotifyFireChongLieSkillMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil input throws InvalidOperationException instead of returning null.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Absent slots keep their defaults: SkillId 0, Union 0, NewGrid null.
            var __SkillId__ = default(System.UInt64);
            var __Union__ = default(int);
            var __NewGrid__ = default(global::Models.LineGrid);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadUInt64 fails on a negative stored integer.
                        __SkillId__ = reader.ReadUInt64();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __NewGrid__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGrid>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond index 2 are skipped so trailing data does not break
                        // decoding.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFireChongLieSkillMsg();
            ____result.SkillId = __SkillId__;
            ____result.Union = __Union__;
            ____result.NewGrid = __NewGrid__;
            return ____result;
        }
    }


}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
