namespace Common
{
    public interface IConfigLoader
    {
        /// <summary>
        /// Raw text of the file, or null when there is none.
        /// </summary>
        string Load(string file);
    }
}
