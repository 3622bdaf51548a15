// Stand-in for Foundation.NSData: a byte buffer; Bytes points at the pinned buffer for the object's life.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Foundation
{
	public enum NSStringEncoding : ulong
	{
		ASCIIStringEncoding = 1, UTF8 = 4, ISOLatin1 = 5, Unicode = 10,
		UTF16BigEndian = 0x90000100, UTF16LittleEndian = 0x94000100, UTF32 = 0x8c000100,
	}

	public class NSData : NSObject
	{
		readonly byte[] bytes;
		GCHandle pin;

		public NSData() : this(new byte[0]) { }
		protected NSData(byte[] bytes) { this.bytes = bytes; }

		public static NSData FromArray(byte[] buffer)
		{
			if (buffer == null) throw new ArgumentNullException(nameof(buffer));
			return new NSData((byte[])buffer.Clone());
		}

		/// <summary>The file's contents, or null when it cannot be read. A relative path is taken from the bundle.</summary>
		public static NSData FromFile(string path)
		{
			try { return new NSData(File.ReadAllBytes(Sandbox.Resolve(path))); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException) { return null; }
		}

		public static NSData FromString(string s) { return FromString(s, NSStringEncoding.UTF8); }
		public static NSData FromString(string s, NSStringEncoding encoding)
		{
			if (s == null) throw new ArgumentNullException(nameof(s));
			return new NSData(Encodings.Get(encoding).GetBytes(s));
		}

		public nuint Length { get { return (nuint)bytes.Length; } }

		public IntPtr Bytes
		{
			get
			{
				lock (bytes) if (!pin.IsAllocated) pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
				return pin.AddrOfPinnedObject();
			}
		}

		public byte this[nint index] { get { return bytes[index]; } }
		public byte[] ToArray() { return (byte[])bytes.Clone(); }
		public string ToString(NSStringEncoding encoding) { return Encodings.Get(encoding).GetString(bytes); }

		public bool Save(string file, bool auxiliaryFile) { NSError e; return Save(file, auxiliaryFile, out e); }
		public bool Save(string file, bool auxiliaryFile, out NSError error)
		{
			error = null;
			try
			{
				file = Sandbox.Resolve(file);
				if (!auxiliaryFile) { File.WriteAllBytes(file, bytes); return true; }
				var tmp = file + ".tmp";
				File.WriteAllBytes(tmp, bytes);
				File.Move(tmp, file, true);
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				error = new NSError(new NSString("NSCocoaErrorDomain"), 512, e.Message);
				return false;
			}
		}

		protected override void Dispose(bool disposing) { Unpin(); base.Dispose(disposing); }
		~NSData() { Unpin(); }
		void Unpin() { lock (bytes) if (pin.IsAllocated) pin.Free(); }
	}

	static class Encodings
	{
		/// <summary>Strict encodings: bytes that do not decode raise, as the phone answers nil.</summary>
		public static Encoding Get(NSStringEncoding e)
		{
			switch (e)
			{
				case NSStringEncoding.ASCIIStringEncoding: return Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
				case NSStringEncoding.ISOLatin1: return Encoding.Latin1;
				case NSStringEncoding.Unicode: return new UnicodeEncoding(false, true, true);
				case NSStringEncoding.UTF16BigEndian: return new UnicodeEncoding(true, false, true);
				case NSStringEncoding.UTF16LittleEndian: return new UnicodeEncoding(false, false, true);
				case NSStringEncoding.UTF32: return new UTF32Encoding(false, true, true);
				// Any encoding value not listed above decodes here as strict UTF-8 rather than as
				// the encoding named.
				default: return new UTF8Encoding(false, true);
			}
		}
	}
}
