// Stand-in for the Unity engine (UnityEngine): WWW, a real GET (http(s) through HttpClient, file:// from disk) run in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly Task task;
		private byte[] data;
		private string failure;
		private Texture2D textureValue;
		private AssetBundle bundle;

		public WWW(string url) : this(url, null)
		{
		}

		private WWW(string url, string cachePath)
		{
			this.url = url;
			task = Task.Run(() => Fetch(cachePath));
		}

		/// <summary>The bundle from the cache when this version is there, else downloaded and then stored in the cache.</summary>
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc = 0)
		{
			return new WWW(url, Caching.PathFor(url, hash));
		}

		private async Task Fetch(string cachePath)
		{
			try
			{
				if (cachePath != null && File.Exists(cachePath))
				{
					data = await File.ReadAllBytesAsync(cachePath);
					return;
				}
				string address = url.Split('?')[0];
				var uri = new Uri(address.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? address : url);
				if (uri.IsFile)
				{
					data = await File.ReadAllBytesAsync(uri.LocalPath);
				}
				else
				{
					using (HttpResponseMessage response = await client.GetAsync(uri))
					{
						if (!response.IsSuccessStatusCode)
						{
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
							return;
						}
						data = await response.Content.ReadAsByteArrayAsync();
					}
				}
				if (cachePath != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
					await File.WriteAllBytesAsync(cachePath, data);
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		/// <summary>Null or empty when the request succeeded; read it once isDone.</summary>
		public string error
		{
			get { return isDone ? failure : null; }
		}

		public byte[] bytes
		{
			get { return isDone && data != null ? data : new byte[0]; }
		}

		public string text
		{
			get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
		}

		public Texture2D texture
		{
			get
			{
				if (textureValue == null && isDone && data != null)
				{
					textureValue = new Texture2D(2, 2);
					textureValue.LoadImage(data);
				}
				return textureValue;
			}
		}

		/// <summary>The bundle read from the downloaded bytes (the same object on every read); null when they are not one.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && data != null)
				{
					bundle = AssetBundle.FromBytes(data);
				}
				return bundle;
			}
		}

		public void Dispose()
		{
		}
	}
}
