/*
 * Encodes a ChatMessage as a three-element array of chat type, sender and content, in that fixed
 * order. The sender is nested as a full ChatContact value through the resolver, so its own array
 * sits inside this one. How a null sender is handled is left to that formatter.
 */
using MessagePack;
using System;
using MessagePack.Formatters;
using Models;


namespace AppCore.Formatters.Models
{
    public sealed class ChatMessageFormatter : IMessagePackFormatter<global::Models.ChatMessage>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChatMessage value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            resolver.GetFormatterWithVerify<global::Models.ChatType>().Serialize(ref writer, value.ChatType, options);
            // The nested sender takes a single element slot here however many fields it has, so
            // the header count of three stays correct.
            resolver.GetFormatterWithVerify<global::Models.ChatContact>().Serialize(ref writer, value.Sender, options);
            resolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }

        public global::Models.ChatMessage Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var resolver = options.Resolver;
            int size = reader.ReadArrayHeader();
            global::Models.ChatType chatType = default;
            global::Models.ChatContact sender = default;
            System.String content = default;

            // Positions are fixed: 0 is ChatType, 1 the sender and 2 the content. Anything after
            // index 2 is skipped, and a missing element leaves its local at its default, such as a
            // null Content for a two-element array.
            for (int ii = 0; ii < size; ii++)
            {
                switch (ii)
                {
                    case 0:
                        chatType = resolver.GetFormatterWithVerify<global::Models.ChatType>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        sender = resolver.GetFormatterWithVerify<global::Models.ChatContact>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        content = resolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }
            return new global::Models.ChatMessage()
            {
                ChatType = chatType,
                Sender = sender,
                Content = content,
            };
        }
    }
}
