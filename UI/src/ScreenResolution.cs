/// <summary>
/// Reads the system screen size once through ResolutionManager and derives 16:9 design sizes whose
/// height is 60% of the screen height.
/// </summary>
public class ScreenResolution
{
    public class Szie2D
    {
        public int Width;
        public int Height;
    }

    private const float HeightPercent = 0.6f;
    static Szie2D _screenSize;
    public static Szie2D ScreenSize
    {
        get
        {
            if (_screenSize == null)
            {
                var rv = ResolutionManager.GetSystemScreenSize();
                _screenSize = new Szie2D { Width = rv.Width, Height = rv.Height };
            }
            return _screenSize;
        }
    }

    // 获取16:9的竖屏设计分辨率
    public static Szie2D GetVerticalScreenSize()
    {
        Szie2D size = new Szie2D();
        // For example, a 1080-high screen gives height 648 and width 364 (364.5 truncated).
        size.Height = (int)(ScreenSize.Height * HeightPercent);
        size.Width = (int)(0.5625f * size.Height);
        return size;
    }

    // 获取16:9的横屏设计分辨率
    public static Szie2D GetHorizontalScreenSize()
    {
        Szie2D size = new Szie2D();
        size.Height = (int)(ScreenSize.Height * HeightPercent);
        // With height 648 this gives width 1152.
        size.Width = (int)(1.7777778f * size.Height);
        return size;
    }
}
