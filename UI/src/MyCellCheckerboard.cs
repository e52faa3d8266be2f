/// <summary>
/// 自己的棋盘：以可操作方式初始化，连接请求由基类发出
/// </summary>
public class MyCellCheckerboard : CellCheckerboard
{
}
