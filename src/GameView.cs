using System.Collections.Generic;
using kairo.unity.ui;
using kairo.unity.surface;
using main;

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
		/// <summary>The component that the press being held started on.</summary>
		private TouchComponent held_;
		private int lastX_, lastY_;
		private bool moved_;

		public static GameView GetInstance()
		{
			return instance_ ?? (instance_ = new GameView());
		}

		/// <summary>Registers a component of w x h at x, y from the graphics' origin.</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option = null)
		{
			GetInstance().components_.Add(new TouchComponent { id = id, value = value, paintX = x + g.GetOriginX(), paintY = y + g.GetOriginY(), width = w, height = h });
		}

		/// <summary>Draws the frame of the sprite sheet and registers a component of its size.</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			g.DrawImage(seb.image_, x, y, frame * seb.frameWidth_, 0, seb.frameWidth_, seb.frameHeight_);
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
			return held_ != null && held_.id == id;
		}

		/// <summary>A press: the newest component under it is held and gets the events of this touch.</summary>
		public void Press(int x, int y)
		{
			held_ = Find(x, y);
			lastX_ = x;
			lastY_ = y;
			moved_ = false;
			if (held_ != null)
			{
				Send(0, x, y, 0, 0);
			}
		}

		/// <summary>A pinch over x, y: the component under it gets a pinch event of that scale.</summary>
		public void Pinch(int x, int y, float scale)
		{
			TouchComponent component = Find(x, y);
			if (component != null)
			{
				FormManager.GetInstance().GetTopForm().OnTouchEvent(new TouchEvent { component = component, type = 12, x = x, y = y, scale = scale });
			}
		}

		/// <summary>The newest component under x, y.</summary>
		private TouchComponent Find(int x, int y)
		{
			return components_.FindLast(c => x >= c.paintX && y >= c.paintY && x < c.paintX + c.width && y < c.paintY + c.height);
		}

		public void Move(int x, int y)
		{
			if (held_ != null)
			{
				moved_ = true;
				Send(8, x, y, x - lastX_, y - lastY_);
				lastX_ = x;
				lastY_ = y;
			}
		}

		/// <summary>A release; one that did not move is also a click.</summary>
		public void Release()
		{
			if (held_ != null)
			{
				Send(1, lastX_, lastY_, 0, 0);
				if (!moved_)
				{
					Click(held_, lastX_, lastY_);
				}
				held_ = null;
			}
		}

		/// <summary>A tap on a soft label: a click on a component of id 0 whose value is the label's key code.</summary>
		public void SoftKey(int value)
		{
			Click(new TouchComponent { value = value }, 0, 0);
		}

		private void Send(int type, int x, int y, int dx, int dy)
		{
			FormManager.GetInstance().GetTopForm().OnTouchEvent(new TouchEvent { component = held_, type = type, x = x, y = y, dx = dx, dy = dy });
		}

		/// <summary>
		/// A click that the form leaves unhandled sets the component's value, or clicks select
		/// when that index is already chosen, so that a second tap confirms.
		/// </summary>
		private void Click(TouchComponent component, int x, int y)
		{
			MyFormBase form = FormManager.GetInstance().GetTopForm();
			if (form.OnTouchEvent(new TouchEvent { component = component, type = 5, x = x, y = y }))
			{
				int index = component.value & 0xffff;
				if (form.GetTouchValue(component.value, index) == index)
				{
					Canvas.GetInstance().KeyClick(1 << 20);
				}
				else
				{
					form.SetTouchValue(component.value, index);
				}
			}
		}

		/// <summary>This frame's component of that id and value, the newest first.</summary>
		public TouchComponent GetComponent(int id, int value)
		{
			return components_.FindLast(c => c.id == id && c.value == value);
		}

		/// <summary>A mark that moves off the component in the direction dir; the caller sets its speed. No renderer draws it here.</summary>
		public TouchEffect AddEffect(int type, int x, int y, int dir, TouchComponent component)
		{
			return new TouchEffect();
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
