// Stand-in for the app's sandbox and bundle on the phone: NSBundle, NSSearchPath and the sandbox home folders.
using System;
using System.IO;

namespace Foundation
{
	/// <summary>The app's folders: Home is IOS_HOME or &lt;base&gt;/Home; the bundle is &lt;base&gt;/Resources.</summary>
	public static class Sandbox
	{
		public static string Home
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("IOS_HOME");
				return Dir(string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Home") : env);
			}
		}
		public static string Documents { get { return Dir(Path.Combine(Home, "Documents")); } }
		public static string Library { get { return Dir(Path.Combine(Home, "Library")); } }
		public static string Caches { get { return Dir(Path.Combine(Home, "Library", "Caches")); } }
		public static string Tmp { get { return Dir(Path.Combine(Home, "tmp")); } }
		public static string BundlePath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>A relative path is taken from the bundle (the app's working folder on the phone).</summary>
		public static string Resolve(string path)
		{
			if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path)) return path;
			return Path.Combine(BundlePath, path);
		}

		static string Dir(string path) { Directory.CreateDirectory(path); return path; }
	}

	public class NSBundle : NSObject
	{
		static readonly NSBundle main = new NSBundle();
		public static NSBundle MainBundle { get { return main; } }
		public string BundlePath { get { return Sandbox.BundlePath; } }

		public string PathForResource(string name, string ofType) { return PathForResource(name, ofType, null); }

		/// <summary>The full path of name.ofType (in subpath) inside the bundle, or null when there is no such file.</summary>
		public string PathForResource(string name, string ofType, string subpath)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var file = string.IsNullOrEmpty(ofType) ? name : name + "." + ofType.TrimStart('.');
			var path = Path.Combine(BundlePath, subpath ?? "", file);
			return File.Exists(path) ? path : null;
		}
	}

	public enum NSSearchPathDirectory : ulong { DocumentDirectory = 9, LibraryDirectory = 5, CachesDirectory = 13 }

	[Flags]
	public enum NSSearchPathDomain : ulong { None = 0, User = 1, Local = 2, Network = 4, System = 8, All = 0xffff }

	public static class NSSearchPath
	{
		public static string[] GetDirectories(NSSearchPathDirectory directory, NSSearchPathDomain domainMask, bool expandTilde = true)
		{
			if ((domainMask & NSSearchPathDomain.User) == 0) return new string[0];
			switch (directory)
			{
				case NSSearchPathDirectory.DocumentDirectory: return new[] { Sandbox.Documents };
				case NSSearchPathDirectory.LibraryDirectory: return new[] { Sandbox.Library };
				case NSSearchPathDirectory.CachesDirectory: return new[] { Sandbox.Caches };
				default: return new string[0];
			}
		}
	}
}
