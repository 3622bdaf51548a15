// Stand-in for UIKit's UIColor and UIFont: plain values (RGBA components, font name and size).
using System;
using System.Globalization;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIColor : NSObject
	{
		public nfloat R { get; }
		public nfloat G { get; }
		public nfloat B { get; }
		public nfloat A { get; }
		/// <summary>The image a pattern colour tiles, else null.</summary>
		public UIImage PatternImage { get; private set; }

		public UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha) { R = red; G = green; B = blue; A = alpha; }

		public static UIColor FromRGB(nfloat red, nfloat green, nfloat blue) { return new UIColor(red, green, blue, 1); }
		public static UIColor FromRGB(int red, int green, int blue) { return new UIColor(red / 255f, green / 255f, blue / 255f, 1); }
		public static UIColor FromRGB(byte red, byte green, byte blue) { return FromRGB((int)red, green, blue); }
		public static UIColor FromRGBA(nfloat red, nfloat green, nfloat blue, nfloat alpha) { return new UIColor(red, green, blue, alpha); }
		public static UIColor FromRGBA(int red, int green, int blue, int alpha) { return new UIColor(red / 255f, green / 255f, blue / 255f, alpha / 255f); }
		public static UIColor FromRGBA(byte red, byte green, byte blue, byte alpha) { return FromRGBA((int)red, green, blue, alpha); }
		public static UIColor FromWhiteAlpha(nfloat white, nfloat alpha) { return new UIColor(white, white, white, alpha); }
		public static UIColor FromPatternImage(UIImage image) { return new UIColor(0, 0, 0, 1) { PatternImage = image }; }
		public static UIColor FromCGColor(CGColor color) { return color == null ? null : new UIColor(color.Components[0], color.Components[1], color.Components[2], color.Alpha); }
		public UIColor ColorWithAlpha(nfloat alpha) { return new UIColor(R, G, B, alpha); }
		public void GetRGBA(out nfloat red, out nfloat green, out nfloat blue, out nfloat alpha) { red = R; green = G; blue = B; alpha = A; }

		public CGColor CGColor { get { return new CGColor(R, G, B, A); } }

		public static UIColor Clear { get { return new UIColor(0, 0, 0, 0); } }
		public static UIColor White { get { return new UIColor(1, 1, 1, 1); } }
		public static UIColor Black { get { return new UIColor(0, 0, 0, 1); } }
		public static UIColor Red { get { return new UIColor(1, 0, 0, 1); } }
		public static UIColor Green { get { return new UIColor(0, 1, 0, 1); } }
		public static UIColor Blue { get { return new UIColor(0, 0, 1, 1); } }
		public static UIColor Gray { get { return new UIColor(0.5f, 0.5f, 0.5f, 1); } }
		public static UIColor LightGray { get { return new UIColor(2 / 3f, 2 / 3f, 2 / 3f, 1); } }
		public static UIColor DarkGray { get { return new UIColor(1 / 3f, 1 / 3f, 1 / 3f, 1); } }
		public static UIColor Orange { get { return new UIColor(1, 0.5f, 0, 1); } }
		public static UIColor Yellow { get { return new UIColor(1, 1, 0, 1); } }
		public static UIColor Brown { get { return new UIColor(0.6f, 0.4f, 0.2f, 1); } }

		public override bool Equals(object obj) { return obj is UIColor c && c.R == R && c.G == G && c.B == B && c.A == A && c.PatternImage == PatternImage; }
		public override int GetHashCode() { return HashCode.Combine(R, G, B, A); }
		public override string ToString()
		{
			// UIKit's description names the colour space and components; this stub prints hex
			// instead, so red at half alpha gives #FF000080.
			return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3}", (int)Math.Round((double)R * 255), (int)Math.Round((double)G * 255), (int)Math.Round((double)B * 255), A < 1 ? ((int)Math.Round((double)A * 255)).ToString("X2") : "");
		}
	}

	public class UIFont : NSObject
	{
		UIFont(string name, nfloat size) { Name = name; PointSize = size; }
		public string Name { get; }
		/// <summary>
		/// The family comes from the name here, so HelveticaNeue-Bold gives HelveticaNeue; UIKit
		/// reads it from the font, giving Helvetica Neue.
		/// </summary>
		public string FamilyName { get { return Name.Split('-')[0]; } }
		public nfloat PointSize { get; }
		/// <summary>
		/// This is a fixed 1.2 times the point size here; UIKit takes line height from the font's
		/// metrics.
		/// </summary>
		public nfloat LineHeight { get { return PointSize * 1.2f; } }

		/// <summary>
		/// Any name gives a font here, unlike UIKit, which returns null when no font of that name
		/// is available.
		/// </summary>
		public static UIFont FromName(string name, nfloat size) { return new UIFont(name, size); }
		public static UIFont SystemFontOfSize(nfloat size) { return new UIFont(".SFUIText", size); }
		public static UIFont BoldSystemFontOfSize(nfloat size) { return new UIFont(".SFUIText-Bold", size); }
		public static UIFont ItalicSystemFontOfSize(nfloat size) { return new UIFont(".SFUIText-Italic", size); }
		public UIFont WithSize(nfloat size) { return new UIFont(Name, size); }
		public override string ToString() { return Name + " " + PointSize; }
	}

	public class UIStringAttributes : DictionaryContainer
	{
		public UIColor ForegroundColor { get { return GetNativeValue(UIStringAttributeKey.ForegroundColor) as UIColor; } set { SetNativeValue(UIStringAttributeKey.ForegroundColor, value); } }
		public UIColor BackgroundColor { get { return GetNativeValue(UIStringAttributeKey.BackgroundColor) as UIColor; } set { SetNativeValue(UIStringAttributeKey.BackgroundColor, value); } }
		public UIFont Font { get { return GetNativeValue(UIStringAttributeKey.Font) as UIFont; } set { SetNativeValue(UIStringAttributeKey.Font, value); } }
	}

	public class UITextAttributes
	{
		public UIFont Font { get; set; }
		public UIColor TextColor { get; set; }
		public UIColor TextShadowColor { get; set; }
	}

	public static class UIStringAttributeKey
	{
		public static readonly NSString Font = new NSString("NSFont");
		public static readonly NSString ForegroundColor = new NSString("NSColor");
		public static readonly NSString BackgroundColor = new NSString("NSBackgroundColor");
	}
}
