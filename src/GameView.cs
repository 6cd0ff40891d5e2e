using System.Collections.Generic;
using kairo.unity.ui;
using kairo.unity.surface;

namespace surface
{
	/// <summary>
	/// The game's touch surface: the forms register touch components as they draw, and the
	/// touches from the host are handed to the top form as events.
	/// </summary>
	public class GameView
	{
		private static GameView instance_;
		/// <summary>This frame's components, oldest first.</summary>
		private readonly List<TouchComponent> components_ = new List<TouchComponent>();
		public int width_ = 240;
		public int height_ = 240;

		public static GameView GetInstance()
		{
			return instance_ ?? (instance_ = new GameView());
		}

		/// <summary>Registers a component of w x h at x, y from the graphics' origin.</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option = null)
		{
			GetInstance().components_.Add(new TouchComponent { id = id, value = value, paintX = x + g.GetOriginX(), paintY = y + g.GetOriginY(), width = w, height = h, option = option });
		}

		/// <summary>Registers a component the size of one frame of the sprite sheet.</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, id, x, y, seb.frameWidth_, seb.frameHeight_, value);
		}

		/// <summary>Registers a component over the whole screen.</summary>
		public static void AddTouch(int id)
		{
			GetInstance().components_.Add(new TouchComponent { id = id, width = GetInstance().width_, height = GetInstance().height_ });
		}

		/// <summary>Starts the list of a new frame.</summary>
		public void ClearTouch()
		{
			components_.Clear();
		}

		public bool CheckFirstTouch(int id)
		{
			return false;
		}

		/// <summary>This frame's component of that id and value, the newest first.</summary>
		public TouchComponent GetComponent(int id, int value)
		{
			return components_.FindLast(c => c.id == id && c.value == value);
		}

		/// <summary>A mark that moves from x, y in the direction dir; its speed is set on the returned effect.</summary>
		public TouchEffect AddEffect(int type, int x, int y, int dir, TouchComponent component)
		{
			return new TouchEffect { type_ = type, x_ = x, y_ = y, dir_ = dir };
		}

		public int GetGameWidth()
		{
			return width_;
		}

		public int GetGameHeight()
		{
			return height_;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}
	}
}
