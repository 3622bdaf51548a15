// Stand-in for Foundation.NSAttributedString / NSMutableAttributedString: text with attribute runs.
using System;
using System.Collections.Generic;

namespace Foundation
{
	public class NSAttributedString : NSObject
	{
		protected string text;
		/// <summary>
		/// Attributes are stored here but nothing reads them back, unlike the real class, whose
		/// GetAttributes returns the attributes at a location.
		/// </summary>
		protected readonly List<(NSRange Range, NSString Key, NSObject Value)> runs = new List<(NSRange, NSString, NSObject)>();

		public NSAttributedString() : this("") { }
		public NSAttributedString(string str) { text = str ?? throw new ArgumentNullException(nameof(str)); }
		public NSAttributedString(string str, NSDictionary attributes) : this(str)
		{
			if (attributes != null) foreach (var kv in attributes) runs.Add((new NSRange(0, text.Length), kv.Key as NSString ?? new NSString(kv.Key.ToString()), kv.Value));
		}
		/// <summary>Takes a typed attribute set such as UIStringAttributes.</summary>
		public NSAttributedString(string str, DictionaryContainer attributes) : this(str, attributes?.Dictionary) { }
		public NSAttributedString(NSAttributedString other) : this(other.text) { runs.AddRange(other.runs); }

		public string Value { get { return text; } }
		public nint Length { get { return text.Length; } }

		public override string ToString() { return text; }
	}

	public class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString() { }
		public NSMutableAttributedString(string str) : base(str) { }
		public NSMutableAttributedString(string str, NSDictionary attributes) : base(str, attributes) { }
		public NSMutableAttributedString(NSAttributedString other) : base(other) { }

		public void AddAttribute(NSString attributeName, NSObject value, NSRange range)
		{
			if (range.Location < 0 || range.Length < 0 || range.Location + range.Length > text.Length)
				throw new ArgumentOutOfRangeException(nameof(range), "NSMutableRLEArray objectAtIndex:effectiveRange:: Out of bounds");
			runs.Add((range, attributeName, value));
		}
	}
}
