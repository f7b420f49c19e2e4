// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs, Debug, SystemInfo, GUI and WWW, set and read by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	public static class Time {
		public static float time, deltaTime;
		public static int frameCount;
		public static float timeScale = 1f;

		internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1f; }
		internal static void Advance(float frameTime) {
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	/// <summary>Touches stay as the host sets them until it sets others.</summary>
	public static class Input {
		internal static readonly List<Touch> touches = new List<Touch>();
		public static void SetTouches(params Touch[] now) { touches.Clear(); touches.AddRange(now); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier = "host-" + Environment.MachineName.ToLowerInvariant();
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	/// <summary>Where the game's level loads, URLs and quits go; the build list is the one the code names and counts.</summary>
	public static class Application {
		public static readonly string[] levels = {
			"Begin", "shop", "Amerca0", "Amerca1", "Amerca2", "Amerca3", "Amerca4_boss", "Amerca5_money", "Amerca6",
			"Amerca7_wuxian", "Amerca8", "Amerca9", "china0", "china1", "china2", "china3", "china4", "china5",
			"china6", "china7", "china8", "china9", "china10" };
		static string savePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-save");
		/// <summary>The save folder, a setting of the host; it exists whenever the game asks for it, as on a device.</summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory(savePath); return savePath; }
			set { savePath = value; }
		}
		public static string dataPath = ".";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		public static string loadedLevelName { get { return levels[loadedLevel]; } }
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		static int pending = -1;
		static AsyncOperation pendingOp;

		internal static void Reset() {
			loadedLevel = 0;
			pending = -1;
			pendingOp = null;
			openedURLs.Clear();
			quitRequested = false;
		}

		// A load takes effect at the end of the frame.
		public static void LoadLevel(int index) {
			if (index < 0 || index >= levels.Length) { Debug.LogError("Level " + index + " is not in the build list"); return; }
			pending = index;
		}
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(levels, name)); }
		public static AsyncOperation LoadLevelAsync(string name) {
			LoadLevel(name);
			return pendingOp = new AsyncOperation();
		}

		internal static void LoadPending() {
			if (pending < 0) return;
			int index = pending;
			AsyncOperation op = pendingOp;
			pending = -1;
			pendingOp = null;
			Engine.ClearScene();
			loadedLevel = index;
			Debug.Log("Loaded level " + index + " (" + levels[index] + ")");
			if (Engine.sceneBuilder != null) Engine.sceneBuilder(index, levels[index]);
			if (op != null) op.isDone = true;
		}

		public static void OpenURL(string url) {
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
		// Every object hears OnApplicationQuit, as before the player closes.
		public static void Quit() {
			if (quitRequested) return;
			quitRequested = true;
			Debug.Log("Application.Quit");
			foreach (GameObject go in Engine.objects.ToArray()) Engine.Broadcast(go, "OnApplicationQuit");
		}
	}

	public sealed class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	/// <summary>Kept in a file under persistentDataPath, written at each change, so the values last between runs.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				} else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static int GetInt(string key) {
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) {
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	/// <summary>Prints to standard output and keeps the lines for the host and the tests.</summary>
	public static class Debug {
		public static readonly List<string> log = new List<string>();
		static void Write(string kind, object message) {
			string line = kind + (message == null ? "Null" : message.ToString());
			log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	/// <summary>No window: the boxes drawn in this frame's OnGUI are kept as text.</summary>
	public static class GUI {
		public static readonly List<string> boxes = new List<string>();
		public static void Box(Rect position, string text) { boxes.Add(text); }
	}

	/// <summary>
	/// file:// reads the file; jar:file://path!/entry reads the entry of the archive at path, or path/entry when path is a folder.
	/// http:// goes only to a host that <see cref="servers"/> points somewhere; with no setting nothing is called and the answer is an error.
	/// </summary>
	public sealed class WWW {
		/// <summary>Host setting: an address the code names, mapped to the address to use instead (host[:port]).</summary>
		public static readonly Dictionary<string, string> servers = new Dictionary<string, string>();

		volatile bool done;
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return done; } }

		public WWW(string url) {
			try {
				if (url.StartsWith("file://")) {
					bytes = File.ReadAllBytes(url.Substring(7));
				} else if (url.StartsWith("jar:file://")) {
					string rest = url.Substring(11);
					int bang = rest.IndexOf("!/");
					string archive = rest.Substring(0, bang), entry = rest.Substring(bang + 2);
					if (Directory.Exists(archive)) {
						bytes = File.ReadAllBytes(System.IO.Path.Combine(archive, entry));
					} else {
						using (ZipArchive zip = ZipFile.OpenRead(archive)) {
							ZipArchiveEntry e = zip.GetEntry(entry);
							if (e == null) throw new FileNotFoundException(entry + " is not in " + archive);
							using (MemoryStream m = new MemoryStream()) {
								e.Open().CopyTo(m);
								bytes = m.ToArray();
							}
						}
					}
				} else if (url.StartsWith("http://") || url.StartsWith("https://")) {
					Uri uri = new Uri(url);
					string target;
					if (!servers.TryGetValue(uri.Host, out target)) {
						error = "no server setting for " + uri.Host + ": nothing was called";
						Debug.LogWarning("WWW " + url + ": " + error);
					} else {
						string real = uri.Scheme + "://" + target + uri.PathAndQuery;
						Task.Run(() => Fetch(real));
						return;
					}
				} else {
					error = "unsupported URL " + url;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			done = true;
		}

		void Fetch(string url) {
			try {
				using (HttpClient client = new HttpClient()) {
					HttpResponseMessage r = client.GetAsync(url).Result;
					if (r.IsSuccessStatusCode) bytes = r.Content.ReadAsByteArrayAsync().Result;
					else error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
		}
	}
}
