using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using kairo.unity.ui;
using kairo.unity.sound;
using form;

namespace main
{
	/// <summary>A block of saved numbers.</summary>
	public class SaveData
	{
		public int[] ints = new int[16];
	}

	/// <summary>A set of loaded resources: images and sprite sheets.</summary>
	public class Resource
	{
		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
	}

	/// <summary>The application: the save data, the resources and the play-screen form.</summary>
	public class AppData
	{
		public static string[] softLabels_ = { "", "決定", "戻る", "はい", "いいえ", "閉じる", "次へ", "確認", "メニュー" };
		private static AppData instance_;
		public SaveData save_ = new SaveData();
		public SaveData sysSave_ = new SaveData();
		public Resource resOther_ = new Resource();
		public Resource resCom_ = new Resource();
		public GameForm frmGame_;
		/// <summary>The folder of the save file; the host sets it.</summary>
		public string saveFolder_ = "save";

		public static AppData GetInstance()
		{
			return instance_ ?? (instance_ = new AppData());
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int ClampMin(int value, int min)
		{
			return value < min ? min : value;
		}

		public void PlayBgm(int track)
		{
			Sound.PlayBgm(track);
		}

		/// <summary>Loads the art and the save, then starts the play screen.</summary>
		public void Start()
		{
			MyFormBase.imgMain = Blank("imgMain", 256, 256);
			MyFormBase.imgFuki = Blank("imgFuki", 240, 192);
			MyFormBase.imgBar = Blank("imgBar", 64, 32);
			MyFormBase.imgDataIcon = Blank("imgDataIcon", 128, 64);
			MyFormBase.imgDataIcon2 = Blank("imgDataIcon2", 128, 32);
			MyFormBase.imgHero = Blank("imgHero", 576, 32);
			MyFormBase.imgHuman = Blank("imgHuman", 256, 256);
			MyFormBase.imgInterface = Blanks("imgInterface", 21, 256, 288);
			MyFormBase.imgNum = Blanks("imgNum", 5, 144, 48);
			MyFormBase.imgEvent = Blanks("imgEvent", 1, 240, 240);
			MyFormBase.imgButai = Blanks("imgButai", 4, 64, 64);
			resOther_.img = Blanks("resOther", 8, 480, 480);
			resCom_.seb = new Seb[] { new Seb(Blank("resCom0", 32, 12), 8, 12) };
			LoadGame();
			frmGame_ = new GameForm();
			FormManager.GetInstance().Push(frmGame_);
		}

		/// <summary>The art does not ship: each image is a blank of a plain size.</summary>
		private static Image Blank(string name, int width, int height)
		{
			Image image = Image.CreateImage(width, height, Image.Format.RGB565 | Image.Format.FORMAT_HAS_ALPHA, Image.Filter.DEFAULT);
			image.name_ = name;
			return image;
		}

		private static Image[] Blanks(string name, int count, int width, int height)
		{
			return Enumerable.Range(0, count).Select(i => Blank(name + i, width, height)).ToArray();
		}

		private string SavePath()
		{
			return Path.Combine(saveFolder_, "save.json");
		}

		/// <summary>The game state: MyFormBase's public statics that hold numbers, strings or their arrays.</summary>
		private static IEnumerable<FieldInfo> StateFields()
		{
			return typeof(MyFormBase).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly && IsSaved(f.FieldType));
		}

		private static bool IsSaved(System.Type type)
		{
			return type.IsPrimitive || type == typeof(string) || (type.IsArray && IsSaved(type.GetElementType()));
		}

		public void SaveGame(bool auto)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["save_"] = save_.ints;
			data["sysSave_"] = sysSave_.ints;
			foreach (FieldInfo field in StateFields())
			{
				data[field.Name] = field.GetValue(null);
			}
			Directory.CreateDirectory(saveFolder_);
			JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), WriteIndented = true };
			File.WriteAllText(SavePath(), JsonSerializer.Serialize(data, options));
		}

		/// <summary>Gives back the values of the save file, if there is one; what it leaves out keeps its value.</summary>
		private void LoadGame()
		{
			if (!File.Exists(SavePath()))
			{
				return;
			}
			Dictionary<string, FieldInfo> fields = StateFields().ToDictionary(f => f.Name);
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(SavePath())))
			{
				foreach (JsonProperty property in document.RootElement.EnumerateObject())
				{
					if (property.Name == "save_")
					{
						save_.ints = property.Value.Deserialize<int[]>();
					}
					else if (property.Name == "sysSave_")
					{
						sysSave_.ints = property.Value.Deserialize<int[]>();
					}
					else if (fields.ContainsKey(property.Name))
					{
						fields[property.Name].SetValue(null, property.Value.Deserialize(fields[property.Name].FieldType));
					}
				}
			}
		}
	}
}
