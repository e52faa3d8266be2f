/*
 * Maps a FireSkillRecord to a three-element MessagePack array of Attacker, Target and SkillName
 * and back. The two integers are written directly and read with ReadInt32. SkillName passes
 * through the resolver's string formatter, which writes a null string as nil and reads nil back as
 * null.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class FireSkillRecordFormatter : IMessagePackFormatter<global::Models.FireSkillRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FireSkillRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.Attacker);
            writer.Write(value.Target);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SkillName, options);
        }
        
        public global::Models.FireSkillRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Unlike the Player or Room formatters, which map nil to null, this formatter ends
                // deserialization with an exception when it meets nil.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __Attacker__ = default(int);
            var __Target__ = default(int);
            var __SkillName__ = default(string);
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in 32 bits.
                        __Attacker__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Target__ = reader.ReadInt32();
                        break;
                    case 2:
                        __SkillName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.FireSkillRecord();
            ____result.Attacker = __Attacker__;
            ____result.Target = __Target__;
            ____result.SkillName = __SkillName__;
            return ____result;
        }
    }
}
