/*
 * Maps a ZhaDanSkillRecord to a six-element MessagePack array of TargetUserId, Union, StartPoint,
 * EndPoint, Combo and MaxCombo and back. The two LinePoint values go through the formatter the
 * resolver returns for LinePoint. The four integers are written and read directly. A nil where the
 * record should be is rejected with an exception rather than read as null.
 */
namespace AppCore.Formatters.Models
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ZhaDanSkillRecordFormatter : IMessagePackFormatter<global::Models.ZhaDanSkillRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ZhaDanSkillRecord value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(6);
            writer.Write(value.TargetUserId);
            writer.Write(value.Union);
            // StartPoint and EndPoint share a type, so only their positions, 2 before 3, tell them
            // apart in the data. Swapping these two calls would silently swap the points.
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
            // Combo and MaxCombo are written as they are; no relation between them is checked
            // here.
            writer.Write(value.Combo);
            writer.Write(value.MaxCombo);
        }
        
        public global::Models.ZhaDanSkillRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var __count__ = reader.ReadArrayHeader();
            var __TargetUserId__ = default(int);
            var __Union__ = default(int);
            var __StartPoint__ = default(global::Models.LinePoint);
            var __EndPoint__ = default(global::Models.LinePoint);
            var __Combo__ = default(int);
            var __MaxCombo__ = default(int);
            // A four-element array fills both points and leaves Combo and MaxCombo at 0. Elements
            // beyond index 5 are skipped.
            for (int i = 0; i < __count__; i++)
            {
                switch (i)
                {
                    case 0:
                        __TargetUserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __StartPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 3:
                    __EndPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Combo__ = reader.ReadInt32();
                        break;
                    case 5:
                        __MaxCombo__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            // The record is built only once all present elements have been consumed.
            var ____result = new global::Models.ZhaDanSkillRecord();
            ____result.TargetUserId = __TargetUserId__;
            ____result.Union = __Union__;
            ____result.StartPoint = __StartPoint__;
            ____result.EndPoint = __EndPoint__;
            ____result.Combo = __Combo__;
            ____result.MaxCombo = __MaxCombo__;
            return ____result;
        }
    }
}
