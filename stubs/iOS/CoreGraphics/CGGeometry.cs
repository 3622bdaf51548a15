// Stand-in for CoreGraphics geometry of Xamarin.iOS: points, sizes and rectangles in nfloat.
using System;
using System.Drawing;

namespace CoreGraphics
{
	public enum CGRectEdge { MinXEdge, MinYEdge, MaxXEdge, MaxYEdge }

	public struct CGPoint
	{
		public nfloat X;
		public nfloat Y;
		public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
		public CGPoint(double x, double y) { X = (nfloat)x; Y = (nfloat)y; }
		public static readonly CGPoint Empty = new CGPoint(0, 0);
		public bool IsEmpty { get { return X == 0 && Y == 0; } }
		public static bool operator ==(CGPoint a, CGPoint b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(CGPoint a, CGPoint b) { return !(a == b); }
		public override bool Equals(object o) { return o is CGPoint p && p == this; }
		public override int GetHashCode() { return HashCode.Combine(X, Y); }
		public override string ToString() { return "{X=" + X + ", Y=" + Y + "}"; }
		public static implicit operator CGPoint(PointF p) { return new CGPoint(p.X, p.Y); }
		public static implicit operator CGPoint(Point p) { return new CGPoint(p.X, p.Y); }
	}

	public struct CGSize
	{
		public nfloat Width;
		public nfloat Height;
		public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
		public CGSize(double width, double height) { Width = (nfloat)width; Height = (nfloat)height; }
		public static readonly CGSize Empty = new CGSize(0, 0);
		public bool IsEmpty { get { return Width == 0 && Height == 0; } }
		public static bool operator ==(CGSize a, CGSize b) { return a.Width == b.Width && a.Height == b.Height; }
		public static bool operator !=(CGSize a, CGSize b) { return !(a == b); }
		public override bool Equals(object o) { return o is CGSize s && s == this; }
		public override int GetHashCode() { return HashCode.Combine(Width, Height); }
		public override string ToString() { return "{Width=" + Width + ", Height=" + Height + "}"; }
		public static implicit operator CGSize(SizeF s) { return new CGSize(s.Width, s.Height); }
	}

	public struct CGRect
	{
		public CGPoint Location;
		public CGSize Size;
		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { Location = new CGPoint(x, y); Size = new CGSize(width, height); }
		public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
		public CGRect(CGPoint location, CGSize size) { Location = location; Size = size; }
		public static readonly CGRect Empty = new CGRect(0, 0, 0, 0);

		public nfloat X { get { return Location.X; } set { Location.X = value; } }
		public nfloat Y { get { return Location.Y; } set { Location.Y = value; } }
		public nfloat Width { get { return Size.Width; } set { Size.Width = value; } }
		public nfloat Height { get { return Size.Height; } set { Size.Height = value; } }
		public nfloat Left { get { return X; } }
		public nfloat Top { get { return Y; } }
		public nfloat Right { get { return X + Width; } }
		public nfloat Bottom { get { return Y + Height; } }
		public nfloat GetMinX() { return X; }
		public nfloat GetMinY() { return Y; }
		public nfloat GetMaxX() { return X + Width; }
		public nfloat GetMaxY() { return Y + Height; }
		public nfloat GetMidX() { return X + Width / 2; }
		public nfloat GetMidY() { return Y + Height / 2; }
		public bool IsEmpty { get { return Width <= 0 || Height <= 0; } }

		public bool Contains(CGPoint p) { return p.X >= X && p.X < Right && p.Y >= Y && p.Y < Bottom; }
		public bool Contains(CGRect r) { return r.X >= X && r.Right <= Right && r.Y >= Y && r.Bottom <= Bottom; }
		public bool IntersectsWith(CGRect r) { return r.X < Right && X < r.Right && r.Y < Bottom && Y < r.Bottom; }
		/// <summary>
		/// Insetting by more than half the size gives a negative width or height here, whereas
		/// CoreGraphics' CGRectInset returns the null rectangle when the result would be negative.
		/// </summary>
		public CGRect Inset(nfloat dx, nfloat dy) { return new CGRect(X + dx, Y + dy, Width - 2 * dx, Height - 2 * dy); }
		public void Offset(nfloat dx, nfloat dy) { X += dx; Y += dy; }

		/// <summary>Cuts amount off the given edge: slice is the cut part, remainder the rest.</summary>
		public void Divide(nfloat amount, CGRectEdge edge, out CGRect slice, out CGRect remainder)
		{
			// The amount is not clamped in this stub, so an amount larger than the width or height
			// gives a negative remainder; CGRectDivide clamps the slice to the rectangle, leaving
			// an empty remainder.
			switch (edge)
			{
				case CGRectEdge.MinXEdge: slice = new CGRect(X, Y, amount, Height); remainder = new CGRect(X + amount, Y, Width - amount, Height); break;
				case CGRectEdge.MaxXEdge: slice = new CGRect(Right - amount, Y, amount, Height); remainder = new CGRect(X, Y, Width - amount, Height); break;
				case CGRectEdge.MinYEdge: slice = new CGRect(X, Y, Width, amount); remainder = new CGRect(X, Y + amount, Width, Height - amount); break;
				default: slice = new CGRect(X, Bottom - amount, Width, amount); remainder = new CGRect(X, Y, Width, Height - amount); break;
			}
		}

		public static bool operator ==(CGRect a, CGRect b) { return a.Location == b.Location && a.Size == b.Size; }
		public static bool operator !=(CGRect a, CGRect b) { return !(a == b); }
		public override bool Equals(object o) { return o is CGRect r && r == this; }
		public override int GetHashCode() { return HashCode.Combine(Location, Size); }
		public override string ToString() { return "{X=" + X + ",Y=" + Y + ",Width=" + Width + ",Height=" + Height + "}"; }
		public static implicit operator CGRect(RectangleF r) { return new CGRect(r.X, r.Y, r.Width, r.Height); }
		public static implicit operator CGRect(Rectangle r) { return new CGRect(r.X, r.Y, r.Width, r.Height); }
	}
}
