// Stand-in for the kairo framework's utilities (text translation, log, array maker), its Java-style
// collections, its 3D vector and its build configuration.
using System;
using System.Collections.Generic;

namespace kairo.unity.util
{
	public static class Language
	{
		/// <summary>The current language: Japanese unless KAIRO_LANGUAGE says otherwise.</summary>
		public static string Code = Environment.GetEnvironmentVariable("KAIRO_LANGUAGE") ?? "ja";

		/// <summary>The text is the Japanese source; no translation table ships, so it comes back as given.</summary>
		public static string TranslateText(string text, bool cache)
		{
			return text;
		}
	}

	public static class Log
	{
		public static void Info(string text, object obj)
		{
			Console.Error.WriteLine(text);
		}
	}

	public static class JTool
	{
		/// <summary>Nested arrays of the given sizes: MakeArray&lt;int[][]&gt;(new int[] { 4, 4 }).</summary>
		public static T MakeArray<T>(int[] dims)
		{
			return (T)Make(typeof(T), dims, 0);
		}

		private static object Make(Type type, int[] dims, int depth)
		{
			Type element = type.GetElementType();
			Array array = Array.CreateInstance(element, dims[depth]);
			if (depth + 1 < dims.Length)
			{
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Make(element, dims, depth + 1), i);
				}
			}
			return array;
		}
	}
}

namespace java.util
{
	public class FastVector
	{
		private readonly List<object> items_ = new List<object>();

		public void RemoveAllElements()
		{
			items_.Clear();
		}

		public int Size()
		{
			return items_.Count;
		}
	}
}

namespace kairo.unity.m3d4.util3d
{
	public class Vector3D
	{
		public float x, y, z;

		public void Set(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
}

namespace kairo.common.cfg
{
	/// <summary>Build switches: each is off unless the environment variable of the same name is 1.</summary>
	public static class Config
	{
		public static bool DEBUG = On("DEBUG");
		public static bool DEBUG_CMD = On("DEBUG_CMD");
		public static bool PRINT = On("PRINT");
		public static bool TRIAL_VERSION = On("TRIAL_VERSION");

		private static bool On(string name)
		{
			return Environment.GetEnvironmentVariable(name) == "1";
		}
	}
}
