/// <summary>
/// 一个屏幕分辨率，Key 形如 "1920x1080"
/// </summary>
public struct ResolutionValue
{
    public int Width;
    public int Height;

    /// <summary>
    /// The constructor leaves this null; whoever builds the value sets it.
    /// </summary>
    public string Key { get; set; }

    public ResolutionValue(int width, int height)
    {
        Width = width;
        Height = height;
        Key = null;
    }

    /// <summary>
    /// A zero or negative side, as in the default struct, makes the value invalid.
    /// </summary>
    public bool IsValid()
    {
        return Width > 0 && Height > 0;
    }
}
