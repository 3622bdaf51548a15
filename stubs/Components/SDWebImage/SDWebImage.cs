// Stand-in for the SDWebImage component: web images for image views, downloaded over HTTP and kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Foundation;
using UIKit;

namespace SDWebImage
{
	[Flags]
	public enum SDWebImageOptions { None = 0, RetryFailed = 1, LowPriority = 2, CacheMemoryOnly = 4, ProgressiveDownload = 8, RefreshCached = 16 }

	public enum SDImageCacheType { None, Disk, Memory }

	public delegate void SDWebImageDownloaderProgressHandler(nint receivedSize, nint expectedSize);
	public delegate void SDWebImageCompletedWithFinishedHandler(UIImage image, NSError error, SDImageCacheType cacheType, bool finished, NSUrl imageUrl);

	/// <summary>Asked before each download.</summary>
	public class SDWebImageManagerDelegate : NSObject
	{
		public virtual bool ShouldDownloadImage(SDWebImageManager imageManager, NSUrl imageUrl) { return true; }
	}

	/// <summary>
	/// Downloads off the main thread (HttpClient; file: URLs are read from disk) and keeps the bytes in memory
	/// by URL. Progress and completion are called on the main loop.
	/// </summary>
	public class SDWebImageManager : NSObject
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly SDWebImageManager shared = new SDWebImageManager();
		readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

		public static SDWebImageManager SharedManager { get { return shared; } }
		public SDWebImageManagerDelegate Delegate { get; set; }

		public void Download(NSUrl url, SDWebImageOptions options, SDWebImageDownloaderProgressHandler progressHandler, SDWebImageCompletedWithFinishedHandler completedHandler)
		{
			Load(url, (options & SDWebImageOptions.RefreshCached) != 0, (bytes, cacheType, error) =>
			{
				if (bytes != null && progressHandler != null) progressHandler(bytes.Length, bytes.Length);
				var image = bytes == null ? null : UIImage.LoadFromData(NSData.FromArray(bytes));
				if (image == null && error == null) error = Error("not an image");
				if (completedHandler != null) completedHandler(image, image == null ? error : null, cacheType, true, url);
			});
		}

		static NSError Error(string message)
		{
			return new NSError(new NSString("SDWebImageErrorDomain"), -1, NSDictionary.FromObjectAndKey(new NSString(message), NSError.LocalizedDescriptionKey));
		}

		/// <summary>Gets the URL's bytes (from memory unless refresh) and calls done on the main loop.</summary>
		internal void Load(NSUrl url, bool refresh, Action<byte[], SDImageCacheType, NSError> done)
		{
			string key = url == null ? null : url.AbsoluteString;
			byte[] bytes = null;
			if (string.IsNullOrEmpty(key) || (Delegate != null && !Delegate.ShouldDownloadImage(this, url)))
			{
				MainLoop.Post(() => done(null, SDImageCacheType.None, Error("download refused")));
				return;
			}
			lock (cache) if (!refresh && cache.TryGetValue(key, out bytes)) { MainLoop.Post(() => done(bytes, SDImageCacheType.Memory, null)); return; }
			Task.Run(async () =>
			{
				try
				{
					bytes = url.IsFileUrl ? File.ReadAllBytes(url.Path) : await http.GetByteArrayAsync(key);
					lock (cache) cache[key] = bytes;
					MainLoop.Post(() => done(bytes, SDImageCacheType.None, null));
				}
				catch (Exception e)
				{
					MainLoop.Post(() => done(null, SDImageCacheType.None, Error((e.InnerException ?? e).Message)));
				}
			});
		}
	}

	public static class UIImageViewWebCacheExtensions
	{
		static readonly ConditionalWeakTable<UIImageView, NSUrl> urls = new ConditionalWeakTable<UIImageView, NSUrl>();

		/// <summary>The URL last given to SetImage for this view.</summary>
		public static NSUrl GetImageUrl(this UIImageView view) { NSUrl url; return urls.TryGetValue(view, out url) ? url : null; }

		public static void SetImage(this UIImageView view, NSUrl url) { SetImage(view, url, null); }

		/// <summary>Shows the placeholder now, then the downloaded image when it arrives (unless the view was given another URL meanwhile).</summary>
		public static void SetImage(this UIImageView view, NSUrl url, UIImage placeholder)
		{
			urls.AddOrUpdate(view, url);
			MainLoop.Invoke(() => view.Image = placeholder);
			if (url == null) return;
			SDWebImageManager.SharedManager.Load(url, false, (bytes, cacheType, error) =>
			{
				if (bytes == null || GetImageUrl(view) != url) return;
				var image = UIImage.LoadFromData(NSData.FromArray(bytes));
				if (image != null) view.Image = image;
			});
		}
	}
}
