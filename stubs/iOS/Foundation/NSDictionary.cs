// Stand-in for Foundation's value types: NSDictionary, NSMutableDictionary, DictionaryContainer, NSValue, NSRange, NSIndexPath, NSIndexSet, NSSet, NSUuid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;

namespace Foundation
{
	public class NSDictionary : NSObject, IEnumerable<KeyValuePair<NSObject, NSObject>>
	{
		protected readonly Dictionary<NSObject, NSObject> items = new Dictionary<NSObject, NSObject>(new KeyComparer());

		public NSDictionary() { }
		public NSDictionary(NSDictionary other) { if (other != null) foreach (var kv in other.items) items[kv.Key] = kv.Value; }

		public static NSDictionary FromObjectAndKey(NSObject obj, NSObject key)
		{
			var d = new NSDictionary();
			d.items[key] = obj;
			return d;
		}

		public nuint Count { get { return (nuint)items.Count; } }
		public NSObject[] Keys { get { return items.Keys.ToArray(); } }
		public NSObject ObjectForKey(NSObject key) { NSObject v; return key != null && items.TryGetValue(key, out v) ? v : null; }

		public NSObject this[NSObject key] { get { return ObjectForKey(key); } set { Put(key, value); } }
		public NSObject this[NSString key] { get { return ObjectForKey(key); } set { Put(key, value); } }
		public NSObject this[string key] { get { return ObjectForKey(new NSString(key)); } set { Put(new NSString(key), value); } }

		protected virtual void Put(NSObject key, NSObject value) { throw new NotSupportedException("NSDictionary is immutable"); }

		public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		/// <summary>Keys compare by value where the type has value equality (NSString), else by identity.</summary>
		class KeyComparer : IEqualityComparer<NSObject>
		{
			public bool Equals(NSObject a, NSObject b) { return a == null ? b == null : a.Equals((object)b); }
			public int GetHashCode(NSObject o) { return o.GetHashCode(); }
		}
	}

	public class NSMutableDictionary : NSDictionary
	{
		public NSMutableDictionary() { }
		public NSMutableDictionary(NSDictionary other) : base(other) { }

		/// <summary>Setting null removes the key.</summary>
		protected override void Put(NSObject key, NSObject value)
		{
			if (key == null) throw new ArgumentNullException(nameof(key));
			if (value == null) items.Remove(key); else items[key] = value;
		}
	}

	/// <summary>Base of the typed attribute sets (such as UIStringAttributes): a dictionary underneath.</summary>
	public abstract class DictionaryContainer
	{
		protected DictionaryContainer() { Dictionary = new NSMutableDictionary(); }
		protected DictionaryContainer(NSDictionary dictionary) { Dictionary = new NSMutableDictionary(dictionary); }
		public NSDictionary Dictionary { get; }
		protected void SetNativeValue(NSString key, NSObject value) { Dictionary[key] = value; }
		protected NSObject GetNativeValue(NSString key) { return Dictionary[key]; }
	}

	public class NSValue : NSObject
	{
		readonly CGPoint point;
		NSValue(CGPoint point) { this.point = point; }
		public static NSValue FromCGPoint(CGPoint point) { return new NSValue(point); }
		public CGPoint CGPointValue { get { return point; } }
		public override string ToString() { return "NSPoint: " + point; }
	}

	public struct NSRange
	{
		public nint Location;
		public nint Length;
		public NSRange(nint start, nint len) { Location = start; Length = len; }
		public override string ToString() { return "[" + Location + ", " + Length + "]"; }
	}

	public class NSIndexPath : NSObject
	{
		NSIndexPath(nint section, nint row) { Section = section; Row = row; }
		public static NSIndexPath FromRowSection(nint row, nint section) { return new NSIndexPath(section, row); }
		public nint Section { get; }
		public nint Row { get; }

		public override bool Equals(object obj) { return obj is NSIndexPath p && p.Section == Section && p.Row == Row; }
		public override int GetHashCode() { return HashCode.Combine(Section, Row); }
		/// <summary>
		/// The phone's description also begins with the class name and address; this stub prints
		/// only the length and path.
		/// </summary>
		public override string ToString() { return "{length = 2, path = " + Section + " - " + Row + "}"; }
	}

	public class NSIndexSet : NSObject, IEnumerable<nuint>
	{
		readonly SortedSet<nuint> indexes = new SortedSet<nuint>();
		public NSIndexSet(nuint index) { indexes.Add(index); }
		public static NSIndexSet FromIndex(nint index) { return new NSIndexSet((nuint)index); }
		public nuint Count { get { return (nuint)indexes.Count; } }
		public IEnumerator<nuint> GetEnumerator() { return indexes.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class NSSet : NSObject, IEnumerable<NSObject>
	{
		readonly List<NSObject> objects;
		/// <summary>
		/// Distinct uses the default comparer, which calls NSObject's Equals(NSObject) and so
		/// compares identity. Two NSString objects with the same text therefore both stay in the
		/// set, whereas NSSet on the phone keeps one of any objects that are isEqual:.
		/// </summary>
		public NSSet(params NSObject[] objs) { objects = objs.Distinct().ToList(); }
		public nuint Count { get { return (nuint)objects.Count; } }
		public NSObject AnyObject { get { return objects.FirstOrDefault(); } }
		public IEnumerator<NSObject> GetEnumerator() { return objects.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class NSUuid : NSObject
	{
		readonly Guid value;
		public NSUuid() { value = Guid.NewGuid(); }
		public NSUuid(string str) { value = Guid.Parse(str); }
		public string AsString() { return value.ToString().ToUpperInvariant(); }
		public override string ToString() { return AsString(); }
		public override bool Equals(object obj) { return obj is NSUuid u && u.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}
}
