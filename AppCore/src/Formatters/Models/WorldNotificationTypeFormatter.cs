/*
 * Writes WorldNotificationType values as their Int32 number in MessagePack and reads them back
 * with a plain cast.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class WorldNotificationTypeFormatter : IMessagePackFormatter<global::Models.WorldNotificationType>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.WorldNotificationType value, MessagePackSerializerOptions options)
        {
            writer.Write((Int32)value);
        }

        public global::Models.WorldNotificationType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any Int32 is accepted, even one with no named WorldNotificationType member.
            return (global::Models.WorldNotificationType)reader.ReadInt32();
        }
    }
}
