// Stand-in for CoreGraphics' CGColor, CGImage and CGAffineTransform of Xamarin.iOS.
using System;

namespace CoreGraphics
{
	public class CGColor : IDisposable
	{
		public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha) { Components = new[] { red, green, blue, alpha }; }
		public CGColor(nfloat red, nfloat green, nfloat blue) : this(red, green, blue, 1) { }

		/// <summary>Red, green, blue, alpha.</summary>
		public nfloat[] Components { get; }
		public nfloat Alpha { get { return Components[Components.Length - 1]; } }

		public override bool Equals(object o) { return o is CGColor c && c.Components.AsSpan().SequenceEqual(Components); }
		public override int GetHashCode() { return Components.Length == 0 ? 0 : HashCode.Combine(Components[0], Alpha); }
		public override string ToString() { return "CGColor(" + string.Join(", ", Components) + ")"; }
		/// <summary>
		/// Dispose does nothing in this stub, whereas the real class releases its native
		/// CoreGraphics object.
		/// </summary>
		public void Dispose() { }
	}

	/// <summary>An image's size in pixels; Data holds the encoded file (PNG/JPEG) it came from when known.</summary>
	public class CGImage : IDisposable
	{
		public CGImage(nint width, nint height, byte[] data = null, string source = null) { Width = width; Height = height; Data = data; Source = source; }

		public nint Width { get; }
		public nint Height { get; }
		public byte[] Data { get; }
		public string Source { get; }

		/// <summary>The part of the image inside rect (clipped to the image), or null when nothing is left.</summary>
		public CGImage WithImageInRect(CGRect rect)
		{
			double x = Math.Max(0, Math.Floor((double)rect.X)), y = Math.Max(0, Math.Floor((double)rect.Y));
			double r = Math.Min((double)Width, Math.Ceiling((double)rect.Right)), b = Math.Min((double)Height, Math.Ceiling((double)rect.Bottom));
			if (r <= x || b <= y) return null;
			// The cropped image carries no Data in this stub, while CoreGraphics' cropped image
			// holds the pixels of that part of the source.
			return new CGImage((nint)(r - x), (nint)(b - y), null, Source);
		}

		public void Dispose() { }
	}

	public struct CGAffineTransform
	{
		public nfloat xx, yx, xy, yy, x0, y0;

		public CGAffineTransform(nfloat xx, nfloat yx, nfloat xy, nfloat yy, nfloat x0, nfloat y0)
		{
			this.xx = xx; this.yx = yx; this.xy = xy; this.yy = yy; this.x0 = x0; this.y0 = y0;
		}

		public static CGAffineTransform MakeIdentity() { return new CGAffineTransform(1, 0, 0, 1, 0, 0); }
		public static CGAffineTransform MakeScale(nfloat sx, nfloat sy) { return new CGAffineTransform(sx, 0, 0, sy, 0, 0); }
		public static bool operator ==(CGAffineTransform a, CGAffineTransform b)
		{
			return a.xx == b.xx && a.yx == b.yx && a.xy == b.xy && a.yy == b.yy && a.x0 == b.x0 && a.y0 == b.y0;
		}
		public static bool operator !=(CGAffineTransform a, CGAffineTransform b) { return !(a == b); }
		public override bool Equals(object o) { return o is CGAffineTransform t && t == this; }
		public override int GetHashCode() { return HashCode.Combine(xx, yx, xy, yy, x0, y0); }
		public override string ToString() { return "[" + xx + ", " + yx + ", " + xy + ", " + yy + ", " + x0 + ", " + y0 + "]"; }
	}
}
