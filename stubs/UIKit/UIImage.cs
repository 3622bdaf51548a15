// Stand-in for UIKit's UIImage: keeps the file's bytes and reads the pixel size from the PNG/JPEG/GIF header.
using System;
using System.IO;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIImage : NSObject
	{
		byte[] bytes;

		public UIImage() { bytes = new byte[0]; }
		public UIImage(IntPtr handle) : base(handle) { bytes = new byte[0]; }
		public UIImage(string filename) : this() { var i = FromFile(filename); if (i != null) { bytes = i.bytes; Name = i.Name; Size = i.Size; CurrentScale = i.CurrentScale; } }
		public UIImage(CGImage image) : this() { CGImage = image; if (image != null) Size = new CGSize(image.Width, image.Height); }
		UIImage(byte[] data, string name, nfloat scale)
		{
			bytes = data; Name = name; CurrentScale = scale;
			var px = PixelSize(data);
			Size = new CGSize(px.Width / scale, px.Height / scale);
		}

		/// <summary>The name or path the image was loaded from (what the phone's screen shows).</summary>
		public string Name { get; private set; }
		public CGSize Size { get; private set; }
		public nfloat CurrentScale { get; private set; } = 1;
		public byte[] Bytes { get { return bytes; } }

		CGImage cg;
		public CGImage CGImage
		{
			get { return cg ?? (cg = new CGImage((nint)(double)(Size.Width * CurrentScale), (nint)(double)(Size.Height * CurrentScale), bytes, Name)); }
			private set { cg = value; }
		}

		/// <summary>The bundle image of that name (".png", "@2x" and "@3x" tried), or null when the bundle has none.</summary>
		public static UIImage FromBundle(string name) { return Load(name); }

		/// <summary>The image in that file (relative paths are taken from the bundle), or null when it is missing.</summary>
		public static UIImage FromFile(string filename) { return Load(filename); }

		public static UIImage LoadFromData(NSData data) { return LoadFromData(data, 1); }
		public static UIImage LoadFromData(NSData data, nfloat scale)
		{
			if (data == null) return null;
			var b = data.ToArray();
			var px = PixelSize(b);
			return px.IsEmpty ? null : new UIImage(b, null, scale);
		}

		public static UIImage FromImage(CGImage image) { return image == null ? null : new UIImage(image); }

		public NSData AsJPEG() { return NSData.FromArray(bytes); }
		public NSData AsJPEG(nfloat compressionQuality) { return NSData.FromArray(bytes); }
		public NSData AsPNG() { return NSData.FromArray(bytes); }

		public UIImage StretchableImage(nint leftCapWidth, nint topCapHeight) { return this; }
		public UIImage CreateResizableImage(UIEdgeInsets capInsets) { return this; }
		public UIImage Scale(CGSize newSize) { return new UIImage(bytes, Name, 1) { Size = newSize }; }

		public override string ToString() { return Name ?? ("image " + Size.Width + "x" + Size.Height); }

		static UIImage Load(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var root = NibLoader.BundleRoot;
			var path = Path.IsPathRooted(name) ? name : Path.Combine(root, name);
			var ext = Path.GetExtension(path);
			var stem = ext == "" ? path : path.Substring(0, path.Length - ext.Length);
			var exts = ext == "" ? new[] { ".png", ".jpg", ".jpeg", ".gif", "" } : new[] { ext };
			foreach (var e in exts)
				foreach (var scale in new[] { "", "@2x", "@3x" })
				{
					var f = stem + scale + e;
					if (!File.Exists(f)) continue;
					var data = File.ReadAllBytes(f);
					return new UIImage(data, name, scale == "" ? 1 : scale[1] - '0');
				}
			return null;
		}

		/// <summary>Width and height in pixels from a PNG, JPEG or GIF header (empty when unknown).</summary>
		static CGSize PixelSize(byte[] b)
		{
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return new CGSize(BE(b, 16, 4), BE(b, 20, 4));
			if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
				return new CGSize(b[6] | b[7] << 8, b[8] | b[9] << 8);
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < b.Length)
				{
					if (b[i] != 0xFF) { i++; continue; }
					int m = b[i + 1];
					if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7) || m == 0xFF) { i += m == 0xFF ? 1 : 2; continue; }
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
						return new CGSize(BE(b, i + 7, 2), BE(b, i + 5, 2));
					i += 2 + BE(b, i + 2, 2);
				}
			}
			return CGSize.Empty;
		}

		static int BE(byte[] b, int at, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | b[at + k]; return v; }
	}
}
