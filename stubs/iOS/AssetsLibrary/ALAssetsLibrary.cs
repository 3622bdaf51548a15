// Stand-in for AssetsLibrary.ALAssetsLibrary: the photo album is Home/Media/DCIM/100APPLE in the sandbox.
using System;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AssetsLibrary
{
	public delegate void ALAssetsLibraryWriteCompletionDelegate(NSUrl assetURL, NSError error);

	public class ALAssetsLibrary : NSObject
	{
		public static string AlbumPath { get { return Path.Combine(Sandbox.Home, "Media", "DCIM", "100APPLE"); } }

		/// <summary>Writes the image's encoded data as the album's next IMG_nnnn file, then calls completion on the main loop.</summary>
		public void WriteImageToSavedPhotosAlbum(CGImage imageData, NSDictionary metadata, ALAssetsLibraryWriteCompletionDelegate completionBlock)
		{
			NSUrl url = null;
			NSError error = null;
			if (imageData?.Data == null)
				error = new NSError(new NSString("ALAssetsLibraryErrorDomain"), -3304, "Failed to encode image for saved photos.");
			else
			{
				Directory.CreateDirectory(AlbumPath);
				int n = Directory.GetFiles(AlbumPath, "IMG_*").Length + 1;
				var ext = imageData.Data.Length > 1 && imageData.Data[0] == 0xFF && imageData.Data[1] == 0xD8 ? "JPG" : "PNG";
				var id = Guid.NewGuid().ToString().ToUpperInvariant();
				File.WriteAllBytes(Path.Combine(AlbumPath, "IMG_" + n.ToString("0000") + "." + ext), imageData.Data);
				url = new NSUrl("assets-library://asset/asset." + ext + "?id=" + id + "&ext=" + ext);
			}
			if (completionBlock != null) MainLoop.Post(() => completionBlock(url, error));
		}
	}
}
