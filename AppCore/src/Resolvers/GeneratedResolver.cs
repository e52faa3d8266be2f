/*
 * Gives MessagePack the formatter that GeneratedResolverGetFormatterHelper returns for a type. The
 * result is cast to IMessagePackFormatter<T> and kept in a static cache for each type.
 */
namespace AppCore.Resolvers
{
    using MessagePack;
    using MessagePack.Formatters;

    public class GeneratedResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new GeneratedResolver();

        private GeneratedResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        private static class FormatterCache<T>
        {
            internal static readonly IMessagePackFormatter<T> Formatter;

            /// <summary>
            /// Runs once per T. When the helper returns null, the field stays null and GetFormatter
            /// returns null for that T.
            /// </summary>
            static FormatterCache()
            {
                var f = GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (f != null)
                {
                    Formatter = (IMessagePackFormatter<T>)f;
                }
            }
        }
    }
}
