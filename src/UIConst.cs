/// <summary>
/// Sorting orders and layout sizes for the interface. A higher sorting order draws on top, so the
/// network-wait screen at 2000 covers the main frame at 900, which covers the monster item mask at
/// 200. The 2D monster field renders at 720 by 1680, the other monster field at 720 by 900.
/// </summary>
public static class UIConst
{
	/// <summary>
	/// 主界面UI模块的全屏frame
	/// </summary>
	public const int SortingOrder_MainFrame = 900;

	/// <summary>
	/// 妖兽选择面板item的遮蔽用UI
	/// </summary>
	public const int SortingOrder_MonsterItemFrame = 200;

	/// <summary>
	/// 网络等待界面
	/// </summary>
	public const int SortingOrder_NetWaiting = 2000;
	/// <summary>
	/// 齐刘海手机上下边多出来的高度
	/// </summary>
	public const float NotchHeight= 40;

	/// <summary>
	/// 齐刘海手机比例，及这个以上就认为是齐刘海
	/// </summary>
	public const float NotchHW				= 2.16f;

	public const float MainTopViewHeight = 125;

	public const float MainSubtopViewHeight = 80;

	public const float MainBottomViewHeight = 113;
	/// <summary>
	/// 展示妖兽的2d渲染界面大小
	/// </summary>
    public const int MonsterField2DRenderingWidth = 720;
    public const int MonsterField2DRenderingHeight = 1680;

    public const int MonsterFieldRenderingWidth = 720;
    public const int MonsterFieldRenderingHeight = 900;
}
