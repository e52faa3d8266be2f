/*
 * Carries a RoomOption as a one-element MessagePack array whose only element is the
 * PropsModeOption, encoded by the resolver's formatter for that type. A null RoomOption travels as
 * nil and comes back as null.
 */
namespace AppCore.Formatters.Models
{
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class RoomOptionFormatter : IMessagePackFormatter<global::Models.RoomOption>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomOption value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var formatterResolver = options.Resolver;
            // Because the single field sits inside an array, a longer array is still accepted when
            // reading: elements after index 0 reach the default branch and are skipped.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Models.PropsModeOption>().Serialize(ref writer, value.PropsModeOption, options);
        }
        
        public global::Models.RoomOption Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            var formatterResolver = options.Resolver;
            // An empty array leaves PropsModeOption at its default.
            var __count__ = reader.ReadArrayHeader();
            var __PropsModeOption__ = default(global::Models.PropsModeOption);
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __PropsModeOption__ = formatterResolver.GetFormatterWithVerify<global::Models.PropsModeOption>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.RoomOption();
            ____result.PropsModeOption = __PropsModeOption__;
            return ____result;
        }
    }
}
