namespace BaseTypes
{
    public enum ClientOperatingSystem
    {
        /// <summary>
        /// Zero means unknown; the other values are implicit, so reordering members changes their
        /// numbers.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Windows channel client OS
        /// </summary>
        Windows,
        /// <summary>
        /// Android channel client OS
        /// </summary>
        Android,
        /// <summary>
        /// iOS channel client OS
        /// </summary>
        iOS,
        /// <summary>
        /// H5 channel client OS
        /// </summary>
        H5,
    }
}
