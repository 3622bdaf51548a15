// Stand-in for Foundation.NSObject and NSString of Xamarin.iOS: managed objects with a handle, key-value values and main-thread dispatch.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Foundation
{
	public class NSObject : IDisposable, IEquatable<NSObject>
	{
		static long nextHandle = 1;
		readonly Dictionary<string, object> keyValues = new Dictionary<string, object>();

		public NSObject() { Handle = new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle)); }
		public NSObject(IntPtr handle) { Handle = handle == IntPtr.Zero ? new IntPtr(System.Threading.Interlocked.Increment(ref nextHandle)) : handle; }
		protected NSObject(NSObjectFlag x) : this() { }

		public IntPtr Handle { get; protected set; }
		public virtual string Description { get { return ToString(); } }

		public void InvokeOnMainThread(Action action) { MainLoop.Invoke(action); }
		public void BeginInvokeOnMainThread(Action action) { MainLoop.Post(action); }
		public void InvokeOnMainThread(ObjCRuntime.Selector sel, NSObject obj) { MainLoop.Invoke(() => Perform(sel, obj)); }
		public void PerformSelector(ObjCRuntime.Selector sel, NSObject obj, double delay)
		{
			MainLoop.Schedule(TimeSpan.FromSeconds(Math.Max(delay, 0)), () => { Perform(sel, obj); return null; });
		}

		/// <summary>Calls this object's method exported under the selector's name (with obj when it takes an argument).</summary>
		void Perform(ObjCRuntime.Selector sel, NSObject obj)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = GetType(); t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(all | BindingFlags.DeclaredOnly))
				{
					var export = m.GetCustomAttribute<ExportAttribute>();
					if (export == null || export.Selector != sel.Name) continue;
					m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { obj });
					return;
				}
			throw new InvalidOperationException("unrecognized selector sent to instance: " + sel.Name);
		}

		/// <summary>Called by the nib loader once an object from a nib is set up.</summary>
		public virtual void AwakeFromNib() { }

		/// <summary>
		/// Keys are stored in a private table rather than in properties. A key that was never set
		/// reads back as null, whereas the real valueForKey: raises an undefined-key exception for
		/// a key the class does not define.
		/// </summary>
		public virtual void SetValueForKeyPath(NSObject value, NSString keyPath) { keyValues[keyPath.ToString()] = value; }
		public virtual void SetValueForKey(NSObject value, NSString key) { keyValues[key.ToString()] = value; }
		public virtual NSObject ValueForKey(NSString key) { object v; return keyValues.TryGetValue(key.ToString(), out v) ? v as NSObject : null; }
		/// <summary>
		/// The whole path is looked up as a single key, so a dotted path such as "a.b" does not
		/// walk through objects the way real key-value coding does.
		/// </summary>
		public virtual NSObject ValueForKeyPath(NSString keyPath) { return ValueForKey(keyPath); }

		public bool Equals(NSObject other) { return ReferenceEquals(this, other); }
		public virtual bool IsEqual(NSObject anObject) { return Equals((object)anObject); }
		public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
		protected virtual void Dispose(bool disposing) { ObjCRuntime.Messaging.Release(this); }
	}

	public class NSString : NSObject
	{
		readonly string value;
		public NSString() : this("") { }
		/// <summary>
		/// Null becomes an empty string in this stub, where Xamarin's NSString constructor throws
		/// ArgumentNullException.
		/// </summary>
		public NSString(string value) { this.value = value ?? ""; }
		public nint Length { get { return value.Length; } }
		public override string ToString() { return value; }
		public override bool Equals(object obj) { return obj is NSString s && s.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public static implicit operator string(NSString s) { return s?.value; }
		public static explicit operator NSString(string s) { return s == null ? null : new NSString(s); }
		public static NSString Empty { get { return new NSString(""); } }

		/// <summary>The decoded text, or null when the bytes are not valid in that encoding.</summary>
		public static NSString FromData(NSData data, NSStringEncoding encoding)
		{
			if (data == null) throw new ArgumentNullException(nameof(data));
			try { return new NSString(data.ToString(encoding)); }
			catch (System.Text.DecoderFallbackException) { return null; }
		}

		public NSString Replace(NSString target, NSString replacement)
		{
			return target.value.Length == 0 ? this : new NSString(value.Replace(target.value, replacement?.value ?? ""));
		}
	}
}

namespace ObjCRuntime
{
	public class Selector
	{
		public Selector(string name) { Name = name; }
		public string Name { get; }
		/// <summary>
		/// Always null in this stub, whereas the real method wraps the given handle in a Selector.
		/// </summary>
		public static Selector FromHandle(IntPtr handle) { return null; }
	}
}
