// Stand-in for Foundation.NSUrl, NSUrlRequest and NSError.
using System;
using System.IO;

namespace Foundation
{
	public class NSUrl : NSObject
	{
		readonly string text;

		/// <summary>As on the phone, a string that is not a valid URL fails (the constructor throws).</summary>
		public NSUrl(string urlString)
		{
			if (urlString == null) throw new ArgumentNullException(nameof(urlString));
			if (!IsValid(urlString)) throw new Exception("Could not initialize an instance of the type 'Foundation.NSUrl': the native 'initWithString:' method returned nil.");
			text = urlString;
		}

		/// <summary>A file URL for the path (a relative path is taken from the bundle, the app's working folder on the phone).</summary>
		public NSUrl(string path, bool isDir)
		{
			if (path == null) throw new ArgumentNullException(nameof(path));
			var full = System.IO.Path.GetFullPath(Sandbox.Resolve(path));
			if (isDir && !full.EndsWith("/")) full += "/";
			text = new Uri(full).AbsoluteUri;
		}

		public static NSUrl FromString(string s) { return s != null && IsValid(s) ? new NSUrl(s) : null; }

		static bool IsValid(string s)
		{
			if (s.Length == 0) return false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '%')
				{
					if (i + 2 >= s.Length || !Uri.IsHexDigit(s[i + 1]) || !Uri.IsHexDigit(s[i + 2])) return false;
				}
				else if (c > 126 || c <= 32 || "\"<>\\^`{|}".IndexOf(c) >= 0) return false;
			}
			return true;
		}

		public string AbsoluteString { get { return text; } }

		/// <summary>The scheme before the first ':' (null for a relative URL).</summary>
		public string Scheme
		{
			get
			{
				int colon = text.IndexOf(':');
				if (colon <= 0 || !char.IsLetter(text[0])) return null;
				for (int i = 1; i < colon; i++)
					if (!char.IsLetterOrDigit(text[i]) && "+-.".IndexOf(text[i]) < 0) return null;
				return text.Substring(0, colon);
			}
		}

		string AfterScheme { get { var s = Scheme; return s == null ? text : text.Substring(s.Length + 1); } }

		string Authority
		{
			get
			{
				var rest = AfterScheme;
				if (!rest.StartsWith("//")) return null;
				int end = rest.IndexOfAny(new[] { '/', '?', '#' }, 2);
				return end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
			}
		}

		public string Host
		{
			get
			{
				var a = Authority;
				if (a == null) return null;
				a = a.Substring(a.LastIndexOf('@') + 1);
				if (a.StartsWith("[")) { int close = a.IndexOf(']'); return close < 0 ? a.Substring(1) : a.Substring(1, close - 1); }
				int colon = a.IndexOf(':');
				return Uri.UnescapeDataString(colon < 0 ? a : a.Substring(0, colon));
			}
		}

		string RawPath
		{
			get
			{
				var rest = AfterScheme;
				var a = Authority;
				if (a != null) rest = rest.Substring(2 + a.Length);
				int end = rest.IndexOfAny(new[] { '?', '#' });
				return end < 0 ? rest : rest.Substring(0, end);
			}
		}

		/// <summary>The decoded path without a trailing slash.</summary>
		public string Path
		{
			get
			{
				var p = Uri.UnescapeDataString(RawPath);
				return p.Length > 1 && p.EndsWith("/") ? p.Substring(0, p.Length - 1) : p;
			}
		}

		public bool IsFileUrl { get { return string.Equals(Scheme, "file", StringComparison.OrdinalIgnoreCase); } }

		public override string ToString() { return text; }
		public override bool Equals(object obj) { return obj is NSUrl u && u.text == text; }
		public override int GetHashCode() { return text.GetHashCode(); }

		public static implicit operator Uri(NSUrl url) { return url == null ? null : new Uri(url.text, UriKind.RelativeOrAbsolute); }
		public static implicit operator NSUrl(Uri uri) { return uri == null ? null : new NSUrl(uri.OriginalString); }
	}

	public class NSUrlRequest : NSObject
	{
		public NSUrlRequest(NSUrl url) { Url = url; }
		public NSUrl Url { get; }
	}

	public class NSError : NSObject
	{
		public static readonly NSString LocalizedDescriptionKey = new NSString("NSLocalizedDescription");

		public NSError(NSString domain, nint code) : this(domain, code, (NSDictionary)null) { }
		public NSError(NSString domain, nint code, NSDictionary userInfo)
		{
			Domain = domain; Code = code; UserInfo = userInfo ?? new NSDictionary();
		}
		internal NSError(NSString domain, nint code, string description)
			: this(domain, code, NSDictionary.FromObjectAndKey(new NSString(description), LocalizedDescriptionKey)) { }

		public string Domain { get; }
		public nint Code { get; }
		public NSDictionary UserInfo { get; }

		public string LocalizedDescription
		{
			get { return UserInfo[LocalizedDescriptionKey]?.ToString() ?? "The operation couldn’t be completed. (" + Domain + " error " + Code + ".)"; }
		}

		public override string ToString() { return LocalizedDescription; }
	}
}
