// Stand-in for the kairo framework's UI layer over the game engine: the renderer, images, fonts,
// the canvas (keys and soft labels) and the form stack. Nothing is drawn: every draw call appends
// one text line to the frame's screen, Graphics.Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using main;

namespace kairo.unity.ui
{
	public class Graphics
	{
		/// <summary>The frame's screen: one line per draw call, on the screen or into an image.</summary>
		public static readonly List<string> Screen = new List<string>();
		private readonly Image target_;
		private readonly Font font_ = new Font();
		private int color_;
		private int originX_, originY_;

		/// <summary>A graphics for the screen (target null) or for drawing into an image.</summary>
		public Graphics(Image target)
		{
			target_ = target;
		}

		private void Add(string call, string what, float x, float y, string rest)
		{
			Screen.Add((target_ == null ? "" : target_.name_ + ": ") + call + " " + what + " " + N(x + originX_) + "," + N(y + originY_) + rest);
		}

		private static string N(float v)
		{
			return v.ToString(CultureInfo.InvariantCulture);
		}

		private string C()
		{
			return " #" + color_.ToString("x6");
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r & 255) << 16 | (g & 255) << 8 | (b & 255);
		}

		public void SetColor(int r, int g, int b)
		{
			color_ = GetColorOfRGB(r, g, b);
		}

		public void FillRect(float x, float y, float w, float h)
		{
			Add("FillRect", N(w) + "x" + N(h), x, y, C());
		}

		public void DrawString(string text, float x, float y, int anchor = 0)
		{
			Add("DrawString", "\"" + text + "\"", x, y, C() + " a" + anchor);
		}

		public void DrawString(FontLayout layout, string text, float x, float y, int anchor = 0)
		{
			DrawString(text, x + layout.dx, y + layout.dy, anchor);
		}

		public void DrawImage(Image img, float x, float y, int sx, int sy, int sw, int sh)
		{
			Add("DrawImage", img.name_, x, y, " [" + sx + "," + sy + " " + sw + "x" + sh + "]");
		}

		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh)
		{
			Add("DrawScaledImage", img.name_, x, y, " " + N(w) + "x" + N(h) + " [" + sx + "," + sy + " " + sw + "x" + sh + "]");
		}

		public void DrawLine(float x1, float y1, float x2, float y2, int width)
		{
			Add("DrawLine", "", x1, y1, " to " + N(x2 + originX_) + "," + N(y2 + originY_) + C());
		}

		public void SetClip(int x, int y, int w, int h)
		{
		}

		public void ClearClip()
		{
		}

		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX()
		{
			return originX_;
		}

		public int GetOriginY()
		{
			return originY_;
		}

		public void PushMatrix(Matrix m)
		{
		}

		public void PopMatrix()
		{
		}

		public void BeginLocalCoordination(ref int x, ref int y)
		{
		}

		public void EndLocalCoordination()
		{
		}

		public Font GetFont(Font font = null)
		{
			return font ?? font_;
		}
	}

	public class Image
	{
		[Flags]
		public enum Format { RGB565 = 1, FORMAT_HAS_ALPHA = 2, DIRECT = 4 }

		public enum Filter { DEFAULT }

		/// <summary>How the screen lines name the image: its size unless the loader names it.</summary>
		public string name_;
		private int width_, height_;
		private Graphics graphics_;

		public static Image CreateImage(int width, int height, Format format, Filter filter)
		{
			return new Image { width_ = width, height_ = height, name_ = width + "x" + height };
		}

		public Graphics GetGraphics()
		{
			return graphics_ ?? (graphics_ = new Graphics(this));
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}
	}

	public class Font
	{
		public const int DEFAULT_SIZE = 12;
		public int size_ = DEFAULT_SIZE;

		public int StringWidth(string text)
		{
			return Width(size_, text);
		}

		public int StringWidth(FontLayout layout, string text)
		{
			return Width(layout.size, text);
		}

		/// <summary>Half-width characters are half as wide as full-width ones.</summary>
		private static int Width(int size, string text)
		{
			int width = 0;
			foreach (char c in text ?? "")
			{
				width += (c < 0x80 || (c >= 0xff61 && c <= 0xff9f)) ? size / 2 : size;
			}
			return width;
		}
	}

	/// <summary>A font size and an offset for drawing text, as MyFormBase.LF parses them.</summary>
	public class FontLayout
	{
		public int size, dx, dy;

		public FontLayout(int size, int dx, int dy)
		{
			this.size = size;
			this.dx = dx;
			this.dy = dy;
		}
	}

	public class Canvas
	{
		private static Canvas instance_;
		private int queued_;
		private int state_;
		private bool linearFilter_;
		private readonly string[] softLabel_ = new string[2];

		public static Canvas GetInstance()
		{
			return instance_ ?? (instance_ = new Canvas());
		}

		/// <summary>Queues key bits; they become the key state at the next DecideKeyState.</summary>
		public void KeyClick(int mask)
		{
			queued_ |= mask;
		}

		public void DecideKeyState()
		{
			state_ = queued_;
			queued_ = 0;
		}

		public bool CheckKeyState(int mask)
		{
			return (state_ & mask) != 0;
		}

		public void SetLinearFilterEnable(bool enable)
		{
			linearFilter_ = enable;
		}

		public bool IsLinearFilterEnable()
		{
			return linearFilter_;
		}

		public void SetSoftLabel(int index, string text)
		{
			softLabel_[index] = text;
		}

		public void UpdateSoftLabel()
		{
			Graphics.Screen.Add("SoftLabel \"" + softLabel_[0] + "\" \"" + softLabel_[1] + "\"");
		}
	}

	/// <summary>The stack of forms; only the top form steps, every form is drawn, bottom first.</summary>
	public class FormManager
	{
		private static FormManager instance_;
		private readonly List<MyFormBase> forms_ = new List<MyFormBase>();
		private readonly Graphics screen_ = new Graphics(null);
		private MyFormBase pushed_;

		public static FormManager GetInstance()
		{
			return instance_ ?? (instance_ = new FormManager());
		}

		/// <summary>The form lands on top at the start of the next Update; a second push replaces it.</summary>
		public void Push(MyFormBase form)
		{
			pushed_ = form;
		}

		public MyFormBase GetTopForm()
		{
			return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
		}

		public void Update()
		{
			if (pushed_ != null)
			{
				MyFormBase form = pushed_;
				pushed_ = null;
				forms_.Add(form);
				form.Init();
			}
			MyFormBase top = GetTopForm();
			if (top != null && !top.Update())
			{
				Remove();
				if (GetTopForm() != null)
				{
					GetTopForm().Resume();
				}
			}
		}

		public void DrawAllForms()
		{
			global::surface.GameView.GetInstance().ClearTouch();
			foreach (MyFormBase form in forms_)
			{
				screen_.SetOrigin(0, 0);
				screen_.ClearClip();
				form.Draw(screen_);
			}
		}

		public void FinishAll()
		{
			while (forms_.Count > 0)
			{
				Remove();
			}
		}

		private void Remove()
		{
			MyFormBase top = GetTopForm();
			forms_.RemoveAt(forms_.Count - 1);
			top.Finish();
		}
	}

	public class Matrix
	{
		public static Matrix Scale(float sx, float sy, float cx, float cy)
		{
			return new Matrix();
		}
	}

	public static class TextLayout
	{
		/// <summary>Lays the text out in the box as one line: one DrawString.</summary>
		public static void Draw(Graphics g, string text, float x, float y, int w, int h, int color, int size, int anchor)
		{
			g.SetColor(color >> 16, color >> 8, color);
			g.DrawString(text, x, y, anchor);
		}
	}

	/// <summary>A sprite sheet: a blank image of the sheet, its frames in a row, and the frame size.</summary>
	public class Seb
	{
		public Image image_;
		public int frameWidth_, frameHeight_;

		public Seb(Image image, int frameWidth, int frameHeight)
		{
			image_ = image;
			frameWidth_ = frameWidth;
			frameHeight_ = frameHeight;
		}
	}
}

namespace kairo.unity.graphics
{
	using kairo.unity.ui;

	/// <summary>An off-screen image: reading Image sizes it from the layout and renders into it.</summary>
	public class Offscreen
	{
		public delegate void RenderMethod(Graphics g);
		public delegate void GetLayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filter);

		private RenderMethod render_;
		private GetLayoutMethod layout_;
		private Image image_;

		public static Offscreen CreateOffscreen(RenderMethod render, object release, GetLayoutMethod layout, int flags)
		{
			return new Offscreen { render_ = render, layout_ = layout };
		}

		public Image Image
		{
			get
			{
				layout_(out int width, out int height, out Image.Format format, out Image.Filter filter);
				if (image_ == null || image_.GetWidth() != width || image_.GetHeight() != height)
				{
					image_ = Image.CreateImage(width, height, format, filter);
				}
				render_(image_.GetGraphics());
				return image_;
			}
		}
	}
}

namespace kairo.unity.surface
{
	public class TouchEvent
	{
		public TouchComponent component;
		public int type;
		public int x, y;
		public float dx, dy;
		/// <summary>A pinch's scale: 1 keeps the size.</summary>
		public float scale;
	}

	public class TouchComponent
	{
		public int id, value;
		/// <summary>The component's area on the screen.</summary>
		public int paintX, paintY, width, height;
	}

	public class TouchEffect
	{
		public float vx_;
	}

	/// <summary>How a component takes touches; the surface here hands every component every event.</summary>
	public class TouchOption
	{
		public static TouchOption Drag(int x, int y)
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flag)
		{
			return new TouchOption();
		}

		public TouchOption Flag(int flag)
		{
			return this;
		}
	}
}
