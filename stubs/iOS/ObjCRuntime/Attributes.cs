// Stand-in for the Xamarin.iOS binding attributes (Foundation/ObjCRuntime): plain markers read by the nib loader and the message forwarder.
using System;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute() { }
		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, bool isWrapper) { Name = name; IsWrapper = isWrapper; }
		public string Name { get; set; }
		public bool IsWrapper { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Interface)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		/// <summary>
		/// The stub leaves ArgumentSemantic at its default, Assign (0), unlike Xamarin.iOS, whose
		/// selector-only constructor sets it to None.
		/// </summary>
		public ExportAttribute(string selector) { Selector = selector; }
		public ExportAttribute(string selector, ObjCRuntime.ArgumentSemantic semantic) { Selector = selector; ArgumentSemantic = semantic; }
		public string Selector { get; set; }
		public ObjCRuntime.ArgumentSemantic ArgumentSemantic { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OutletAttribute : Attribute
	{
		public OutletAttribute() { }
		public OutletAttribute(string name) { Name = name; }
		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ActionAttribute : Attribute
	{
		public ActionAttribute() { }
		public ActionAttribute(string selector) { Selector = selector; }
		public string Selector { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public class ModelAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
	public class ProtocolAttribute : Attribute
	{
		public string Name { get; set; }
		public Type WrapperType { get; set; }
	}

	public class NSObjectFlag
	{
		public static readonly NSObjectFlag Empty = null;
		NSObjectFlag() { }
	}
}

namespace ObjCRuntime
{
	public enum ArgumentSemantic
	{
		None = -1,
		Assign = 0,
		Copy = 3,
		Retain = 1,
		Weak = Assign,
		Strong = Retain,
		UnsafeUnretained = Assign,
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class BlockProxyAttribute : Attribute
	{
		public BlockProxyAttribute(Type type) { Type = type; }
		public Type Type { get; set; }
	}

	/// <summary>Base of the generated protocol wrappers: holds the native object it wraps.</summary>
	public abstract class BaseWrapper : Foundation.NSObject
	{
		protected BaseWrapper(IntPtr handle) : base(handle) { }
	}
}
