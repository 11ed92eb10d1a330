// Stand-in for the Unity engine: WWW and AssetBundle. file:// and http:// addresses are read for
// real, in the background; a coroutine that yields a WWW waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public byte[] bytes;
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			download = Read(url);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		static Task<byte[]> Read(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				return uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : client.GetByteArrayAsync(uri);
			}
			catch (Exception e)
			{
				return Task.FromException<byte[]>(e);
			}
		}

		public bool isDone { get { return download.IsCompleted; } }

		/// <summary>Lets the download run for up to one frame's real time, as it would beside a playing game.</summary>
		internal void WaitFrame(float seconds)
		{
			((IAsyncResult)download).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(seconds));
		}

		public float progress { get { return isDone ? 1f : 0f; } }

		/// <summary>Null while loading and on success; the failure's message otherwise.</summary>
		public string error
		{
			get
			{
				if (!download.IsCompleted || !download.IsFaulted) return null;
				Exception e = download.Exception.GetBaseException();
				return e.Message;
			}
		}

		public byte[] bytes { get { return isDone && error == null ? download.Result : null; } }

		public AssetBundle assetBundle
		{
			get { return bytes == null ? null : new AssetBundle { name = Path.GetFileNameWithoutExtension(url), bytes = bytes }; }
		}
	}
}
