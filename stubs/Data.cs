// A plain stand-in for the Unity engine's data loading (TextAsset, Resources, WWW), written for
// this project. Resources are files in a folder "Resources" beside the program; WWW fetches over
// HTTP(S) or reads local files, in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources
	{
		private static readonly string[] extensions = { ".txt", ".bytes", "" };

		// Only text assets are kept; anything else, or a missing file, gives null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(TextAsset)) return null;
			foreach (string ext in extensions) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) {
					TextAsset asset = new TextAsset(File.ReadAllText(file));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}
	}

	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();

		private volatile bool done;
		private byte[] bytes = new byte[0];
		private string m_error;

		public WWW(string url)
		{
			Task.Run(() => Fetch(url));
		}

		private async Task Fetch(string url)
		{
			try {
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
					|| url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
					using (HttpResponseMessage response = await client.GetAsync(url)) {
						if (response.IsSuccessStatusCode) {
							bytes = await response.Content.ReadAsByteArrayAsync();
						} else {
							m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				} else {
					// file:// URLs and plain paths; a query such as "?p=123" is not part of the file name.
					string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
					int query = path.IndexOf('?');
					if (query >= 0) path = path.Substring(0, query);
					bytes = await File.ReadAllBytesAsync(path);
				}
			} catch (Exception e) {
				m_error = e.Message;
			}
			done = true;
		}

		public bool isDone
		{
			get { return done; }
		}

		public string error
		{
			get { return done ? m_error : null; }
		}

		public int bytesDownloaded
		{
			get { return done ? bytes.Length : 0; }
		}

		public string text
		{
			get { return done ? Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF') : ""; }
		}

		// A blank placeholder of the fetched image.
		public Texture2D texture
		{
			get { return new Texture2D(); }
		}
	}
}
