/*
 * Converts a Block to and from a three-element MessagePack array holding the user id, the block id
 * and then the nested player info. The player info goes through whatever formatter the options'
 * resolver supplies for PlayerInfo. No keys are written, so Serialize and Deserialize must agree
 * on the index order. A null Block is written as nil and read back as null.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class BlockFormatter : IMessagePackFormatter<global::Models.Block>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Block value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            // The header count must match the three writes below; a mismatch corrupts every
            // element that follows in the stream.
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            writer.Write(value.BlockId);
            resolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public global::Models.Block Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            int userId = default;
            int blockId = default;
            global::Models.PlayerInfo info = default;

            // Fields are read by position, so a shorter array leaves later fields at their
            // defaults and extra trailing elements are skipped; for example, a two-element array
            // yields both ids but a default Info.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        userId = reader.ReadInt32();
                        continue;
                    case 1:
                        blockId = reader.ReadInt32();
                        continue;
                    case 2:
                        info = resolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.Block()
            {
                UserId = userId,
                BlockId = blockId,
                Info = info,
            };
        }
    }
}
