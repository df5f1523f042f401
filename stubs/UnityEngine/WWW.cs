// Stand-in for Unity's engine (UnityEngine): WWW, a real HTTP GET (HttpClient, which honours http_proxy).
// The request is finished before the next frame, so game time (which never sleeps) always sees the answer.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client;
		static readonly object clientLock = new object();

		volatile bool done;
		string failure;
		byte[] body;
		Texture2D loadedTexture;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			Fetch().GetAwaiter().GetResult();
		}

		// Made on first use, so a test may set HttpClient.DefaultProxy before.
		static HttpClient Client
		{
			get
			{
				lock (clientLock)
				{
					if (client == null)
						client = new HttpClient();
					return client;
				}
			}
		}

		async Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await Client.GetAsync(url))
				{
					byte[] data = await response.Content.ReadAsByteArrayAsync();
					if (response.IsSuccessStatusCode)
						body = data;
					else
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }

		// Null on success (and while running); the reason on failure or a non-2xx status.
		public string error { get { return done ? failure : null; } }

		public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }

		public string text
		{
			get
			{
				byte[] data = bytes;
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}

		// Named after the last path segment of the URL, without extension; null until a successful download.
		public Texture2D texture
		{
			get
			{
				if (!done || body == null)
					return null;
				if (loadedTexture == null)
				{
					string path = url;
					int cut = path.IndexOfAny(new char[] { '?', '#' });
					if (cut >= 0)
						path = path.Substring(0, cut);
					string name = path.Substring(path.LastIndexOf('/') + 1);
					int dot = name.LastIndexOf('.');
					loadedTexture = new Texture2D();
					loadedTexture.name = dot > 0 ? name.Substring(0, dot) : name;
				}
				return loadedTexture;
			}
		}
	}
}
