// Stand-in for Unity's engine (UnityEngine): assets (Texture, Texture2D, Material, TextAsset, AudioClip) and Resources.Load from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	// No pixels: a picture is known by its name.
	public class Texture2D : Texture
	{
		public Texture2D() { }

		/// <summary>
		/// Width and height are dropped; Unity's texture keeps them as its size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; }

		/// <summary>
		/// Unity's Material has no constructor without a shader or a material to copy.
		/// </summary>
		public Material()
		{
			color = Color.white;
		}

		public void SetColor(string propertyName, Color value)
		{
			// Unity's SetColor stores any property name; here only _Color counts.
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	// No samples: a clip is a name and a length in seconds.
	public class AudioClip : Object
	{
		/// <summary>
		/// Settable here, in seconds; in Unity length is read-only, from samples and frequency.
		/// </summary>
		public float length { get; set; }

		// For the host: a silent clip.
		public static AudioClip Create(string name, float length)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}
	}

	// Loads from Engine.ResourcesPath by path without extension; the extension gives the type.
	public static class Resources
	{
		static string indexedRoot;
		static Dictionary<string, List<string>> files; // path without extension (lower case, '/') -> files
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(); // file -> object

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			List<string> candidates;
			if (path == null || !Index().TryGetValue(Key(path), out candidates))
				return null;
			foreach (string file in candidates)
			{
				Type fileType = TypeOf(file);
				if (fileType != null && type.IsAssignableFrom(fileType))
					return LoadFile(file);
			}
			return null;
		}

		static string Key(string path)
		{
			return path.Replace('\\', '/').Trim('/').ToLowerInvariant();
		}

		static Dictionary<string, List<string>> Index()
		{
			string root = Engine.ResourcesPath;
			if (files != null && root == indexedRoot)
				return files;
			indexedRoot = root;
			files = new Dictionary<string, List<string>>();
			loaded.Clear();
			if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
				return files;
			List<string> all = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
			all.Sort(StringComparer.Ordinal);
			foreach (string file in all)
			{
				if (TypeOf(file) == null)
					continue;
				string relative = Path.GetRelativePath(root, file);
				string key = Key(Path.Combine(Path.GetDirectoryName(relative), Path.GetFileNameWithoutExtension(relative)));
				List<string> list;
				if (!files.TryGetValue(key, out list))
					files[key] = list = new List<string>();
				list.Add(file);
			}
			return files;
		}

		static Type TypeOf(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
				case ".jpg":
				case ".jpeg":
					return typeof(Texture2D);
				case ".wav":
				case ".ogg":
				case ".mp3":
					return typeof(AudioClip);
				case ".xml":
				case ".txt":
					return typeof(TextAsset);
				default:
					// Other files are never found; Unity's Resources also loads prefabs and other
					// asset types.
					return null;
			}
		}

		static Object LoadFile(string file)
		{
			Object obj;
			if (loaded.TryGetValue(file, out obj))
				return obj;
			string name = Path.GetFileNameWithoutExtension(file);
			Type type = TypeOf(file);
			// Non-.wav clips get 1 second here, where Unity reads the file's real length.
			if (type == typeof(Texture2D))
				obj = new Texture2D();
			else if (type == typeof(AudioClip))
				obj = AudioClip.Create(name, Path.GetExtension(file).ToLowerInvariant() == ".wav" ? WavLength(file) : 1f);
			else
				obj = new TextAsset(File.ReadAllText(file));
			obj.name = name;
			loaded[file] = obj;
			return obj;
		}

		// Seconds of sound in a .wav file, from its header (data size / bytes per second); 1 if unreadable.
		static float WavLength(string file)
		{
			try
			{
				using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
				{
					if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF")
						return 1f;
					r.ReadUInt32();
					if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE")
						return 1f;
					uint byteRate = 0;
					while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
					{
						string id = Encoding.ASCII.GetString(r.ReadBytes(4));
						uint size = r.ReadUInt32();
						long next = r.BaseStream.Position + size + (size & 1);
						if (id == "fmt ")
						{
							r.ReadUInt16(); // format
							r.ReadUInt16(); // channels
							r.ReadUInt32(); // sample rate
							byteRate = r.ReadUInt32();
						}
						else if (id == "data")
							return byteRate > 0 ? (float)size / byteRate : 1f;
						r.BaseStream.Position = next;
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ArgumentException)
			{
			}
			return 1f;
		}
	}
}
