/*
 * Sets up the main game form: drag, state and layout constants, static debug flags, and the touch,
 * drag and camera fields it works with. The constructor caches the AppData, Canvas and FormManager
 * singletons. Init then builds the off-screen image and its graphics, enters STATE_MAIN, applies
 * orientation and linear filtering from saved settings, and creates an Offscreen that renders
 * through RenderGameScreen and is sized by GameScreenLayout. GameScreenLayout makes that buffer
 * about 100/60 of the view's game size.
 */
using kairo.unity.m3d4.util3d;
using kairo.unity.graphics;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using surface;
using java.util;
using kairo.common.cfg;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public const int PINCH_SCALE_PADDING = 0x28;
		/// <summary>
		/// The nonzero drag flags are separate bits (1, 2, 4), so they can be OR'd together and
		/// tested one at a time.
		/// </summary>
		public const int FLG_DRAG_OFF = 0;
		/// <summary>
/// 垂直ドラッグ中
/// </summary>
		public const int FLG_DRAG_VERTICAL = 0x1;
		/// <summary>
/// 水平ドラッグ中
/// </summary>
		public const int FLG_DRAG_HORIZONTAL = 0x2;
		/// <summary>
/// 上下のスクロール中
/// </summary>
		public const int FLG_DRAG_UP = 0x4;
		public int select_ = -1;
		private int leftState_ = -1;
		private int rightState_ = -1;
		public const int STATE_MAIN = 0;
		public const int STATE_BUILD = 1;
		public const int STATE_STOCK = 2;
		/// <summary>
/// 区画を変更モード
/// </summary>
		public const int STATE_CHANGE_MAPCHIP = 3;
		/// <summary>
/// 区画を選択中モード
/// </summary>
		public const int STATE_SELECT_MAPCHIP = 4;
		/// <summary>
/// 客一覧モード
/// </summary>
		public const int STATE_CUSTOMER_LIST = 5;
		public const int VIEW_X = 0;
		public const int VIEW_Y = 24;
		public static int VIEW_W = 240;
		public static int VIEW_H = 216;
		/// <summary>
		/// Directions are bits as well: the masks below group them, since 3 is UP|BOTTOM (1|2) and
		/// 12 is RIGHT|LEFT (4|8).
		/// </summary>
		public const int DRAG_DIR_NONE = 0;
		public const int DRAG_DIR_UP = 1;
		public const int DRAG_DIR_BOTTOM = 2;
		public const int DRAG_DIR_RIGHT = 4;
		public const int DRAG_DIR_LEFT = 8;
		public const int MASK_DRAG_VERTICAL = 3;
		public const int MASK_DRAG_HORIZONTAL = 12;
		internal int TDownX;
		internal int TDownY;
		/// <summary>
		/// Six pairs, and only the first pair holds nonzero values.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][] { new int[] { 7, 8 }, new int[2], new int[2], new int[2], new int[2], new int[2] };
		/// <summary>
/// 結政ビューをみたときのカメラ位置
/// </summary>
		internal static int CameraZenkaiX = -240;
		internal static int CameraZenkaiY = 0;
		/// <summary>
/// 画面に表示されるスクリーンサイズ
/// </summary>
		internal static int DisplayX = 240;

		internal static int DisplayY = 240;

		/// <summary>
/// エミュレータ用デバッグ機能
/// </summary>
		internal static int DebugEmulator = 0;

		/// <summary>
/// セーブ用のデバッグフラグ
/// </summary>
		internal static int DebugSave = 0;

		/// <summary>
/// マップデバッグ用 オブジェを描く
/// </summary>
		internal static int DebugObjectDraw = 0;

		/// <summary>
/// マップ描画デバッグ用フラグ
/// </summary>
		internal static int DebugDrawFlag = 0;

		/// <summary>
/// マップ描画デバッグ用フラグ
/// </summary>
		internal static int DebugAlphaDraw = 0;

		/// <summary>
/// マップ描画デバッグフラグ アルファ値を濃くしてブレンドする
/// </summary>
		internal static int DebugDCopyMode = 0;

		/// <summary>
/// マップ描画デバッグ用フラグ
/// </summary>
		internal static int MapDrawFlag = 0;
		/// <summary>
/// 0:オフ 1:オン 2:10秒のみオン
/// </summary>
		internal static int OffScreenMode = 0;
		private float sideRatio;
		private bool isSideScale;
		private int oldGameWidth_;
		private int oldGameHeight_;
		internal bool touchDragCamera_;
		internal bool touchBuildDrag_;
		internal static int GameWidth;
		internal static int GameHeight;
		private static AppData apdat_;
		private Canvas canvas_;
		private FormManager formMan_;
		public static int scale_;
		public int pinchScaleValue_;
		private Offscreen offGameScreen_;
		private bool resetOffscreen_;
		public bool buildTrackX_;
		public bool buildTrackY_;
		public bool isBuildTrack_;
		public int buildDownX_;
		public int buildDownY_;
		public bool buildLock_;
		public int touchBuildDragFrame_;
		public bool touchSkip_;
		public static Image imgComTouch_;
		public bool autoSave_;
		public int subWndX_;
		public int subWndY_;
		public int subWndDragFrame_;
		public int flgDrag_;
		public int frameWndBtn_;
		/// <summary>
/// 0:ダウン 未設定
/// 1:ダウン なでた
/// -1 キャンセルダウン
/// </summary>
		internal int TDragOn;
		internal int TDragStart;
		internal int TDown;
		internal int TRoadSkip;
		public surface.GameView touchPanel_;
		private int dragDir_;
		internal int[][] TDownPo = JTool.MakeArray<int[][]>(new int[] { 4, 4 });
		internal Vector3D touchCameraSpeed_ = new Vector3D();
		internal Vector3D touchCameraDecimal_ = new Vector3D();
		internal FastVector touchCameraPoint_ = new FastVector();
		private int[] getScaleRange_tmp = new int[2];
		private int touchDownX_;
		private int touchDownY_;
		private int preDragX_;
		private int preDragY_;
		private int samePosCount_;
		private int touchInfoChange_;
		public static Image imgButtonEffect_;
		public bool bottomBarScrollMode_;
		public int state_;
		private SubForm dialog_;
		private SubForm menu_;
		private int frame_;

		public static int errorFunc_ = 0;

		/// <summary>
		/// apdat_ is static, so each construction reassigns the AppData reference shared by every
		/// GameForm.
		/// </summary>
		public GameForm() : base(0x2)
		{
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
		}

		public override string ToString()
		{
			// Shows the form state along with the static ModeForm and DebugCode, so a log line
			// tells which mode the form was in.
			return "GameForm:" + state_ + " MF=" + MyFormBase.ModeForm + " DC=" + MyFormBase.DebugCode;
		}

		/// <summary>
		/// base.Init runs first, and imgOff is created before G2 is taken from it. Orientation is
		/// applied after the trial check so that a trial build always passes 0. The method always
		/// returns true.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			// 0x64 is 100; the pinch value starts above it at 120.
			scale_ = 0x64;
			pinchScaleValue_ = 120;
			MyFormBase.imgOff = Image.CreateImage(GetGameWidth(), GetGameHeight(), Image.Format.RGB565 | Image.Format.FORMAT_HAS_ALPHA, Image.Filter.DEFAULT);
			MyFormBase.G2 = MyFormBase.imgOff.GetGraphics();
			ChangeState(STATE_MAIN);
			if (Config.TRIAL_VERSION)
			{
				// Resets the saved orientation setting, so a trial build ignores any stored value.
				apdat_.sysSave_.ints[12] = 0;
			}
			app_.SetOrientation(apdat_.sysSave_.ints[12]);
			// Linear filtering is on only when save_.ints[3] is exactly 1; any other value turns
			// it off.
			canvas_.SetLinearFilterEnable(apdat_.save_.ints[3] == 1);
			// GameScreenLayout is passed as the layout callback, so the off-screen size follows
			// view_ rather than the image made above.
			offGameScreen_ = Offscreen.CreateOffscreen(RenderGameScreen, null, GameScreenLayout, 0);
			DisplayX = GetGameWidth();
			DisplayY = GetGameHeight();
			touchPanel_ = GameView.GetInstance();
			return true;
		}

		/// <summary>
		/// Fills the out parameters from view_. Each side is scaled by 100/60 with integer division
		/// and then gets 1 added. For example, a width of 240 gives 24000/60 = 400, plus 1 = 401,
		/// and a width of 250 truncates 416.67 to 416, giving 417.
		/// </summary>
		public void GameScreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
		{
			width = view_.GetGameWidth() * 100 / 60 + 1;
			height = view_.GetGameHeight() * 100 / 60 + 1;
			format = Image.Format.DIRECT;
			filterMode = Image.Filter.DEFAULT;
		}
	}
}
