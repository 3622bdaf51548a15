// Stand-in for the Objective-C runtime's message send (objc_msgSend): bindings forward selectors to native stand-in classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;

namespace ObjCRuntime
{
	/// <summary>Marks a native stand-in class and the Objective-C class name(s) it implements.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NativeClassAttribute : Attribute
	{
		public NativeClassAttribute(params string[] names) { Names = names; }
		public string[] Names { get; }
	}

	/// <summary>Names, on a binding assembly, the native library (an assembly of native stand-ins) it links to.</summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class LinkWithAttribute : Attribute
	{
		public LinkWithAttribute(string libraryName) { LibraryName = libraryName; }
		public string LibraryName { get; }
	}

	/// <summary>Base of native objects: knows its class, its managed peer, and keeps what plain setters (setX:) give it.</summary>
	public class NativeObject
	{
		public string ClassName { get; internal set; }
		public IntPtr Handle { get; internal set; }
		public NSObject Managed { get; internal set; }
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public object Get(string key) { object v; return Values.TryGetValue(key, out v) ? v : null; }
		public virtual NativeObject init() { return this; }
	}

	public static class Messaging
	{
		static readonly object gate = new object();
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		static readonly Dictionary<string, Type> managedTypes = new Dictionary<string, Type>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		static int seen;
		static readonly Dictionary<IntPtr, NativeObject> peers = new Dictionary<IntPtr, NativeObject>();

		/// <summary>Sends a message. A managed wrapper's message goes to its native peer; a native object's to itself;
		/// a managed model's (a delegate the native side calls back) to its [Export] method. Nil receivers answer null.</summary>
		public static object Send(object receiver, string selector, params object[] args)
		{
			var native = receiver as NativeObject ?? Peer(receiver as NSObject);
			if (native != null) return ToManaged(Dispatch(native.GetType(), native, native.ClassName, selector, ToNative(args)));
			if (!(receiver is NSObject obj)) return null;
			var reg = obj.GetType().GetCustomAttribute<RegisterAttribute>(true);
			if (obj is BaseWrapper || (reg != null && reg.IsWrapper)) throw new InvalidOperationException("no native object for " + (reg?.Name ?? obj.GetType().Name) + " (" + selector + ")");
			return CallManaged(obj, selector, args);
		}

		/// <summary>Sends a class message (+[className selector]).</summary>
		public static object SendClass(string className, string selector, params object[] args)
		{
			return ToManaged(Dispatch(NativeClass(className, true), null, className, selector, ToNative(args)));
		}

		/// <summary>Calls a block (a delegate) from native code, turning native objects into their managed peers.</summary>
		public static object CallBlock(Delegate block, params object[] args)
		{
			if (block == null) return null;
			var invoke = block.GetType().GetMethod("Invoke");
			return invoke.Invoke(block, BindingFlags.DoNotWrapExceptions, null, ToManaged(args, invoke.GetParameters()), null);
		}

		/// <summary>Creates a native object of a registered class (for native code).</summary>
		public static NativeObject Alloc(string className)
		{
			var o = (NativeObject)Activator.CreateInstance(NativeClass(className, true));
			o.ClassName = className;
			return o;
		}

		/// <summary>The native object behind a managed wrapper, created on first use from its [Register] name; null if none.</summary>
		public static NativeObject Peer(NSObject obj)
		{
			if (obj == null) return null;
			lock (gate)
			{
				NativeObject n;
				if (peers.TryGetValue(obj.Handle, out n)) return n;
			}
			var reg = obj.GetType().GetCustomAttribute<RegisterAttribute>(true);
			if (reg == null || !reg.IsWrapper || NativeClass(reg.Name, false) == null) return null;
			var native = Alloc(reg.Name);
			Bind(obj, native);
			return native;
		}

		/// <summary>The managed object for a native one, created from the wrapper type registered under its class name.</summary>
		public static NSObject ManagedPeer(NativeObject native)
		{
			if (native == null) return null;
			if (native.Managed != null) return native.Managed;
			var type = ManagedType(native.ClassName) ?? throw new InvalidOperationException("no managed type registered as " + native.ClassName);
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr) }, null);
			var obj = (NSObject)(ctor != null ? ctor.Invoke(new object[] { IntPtr.Zero }) : Activator.CreateInstance(type, true));
			Bind(obj, native);
			return obj;
		}

		/// <summary>Releases the native object behind a disposed managed wrapper.</summary>
		public static void Release(NSObject obj)
		{
			NativeObject n;
			lock (gate) if (peers.Remove(obj.Handle, out n)) n.Managed = null;
		}

		static void Bind(NSObject obj, NativeObject native)
		{
			native.Managed = obj;
			native.Handle = obj.Handle;
			lock (gate) peers[obj.Handle] = native;
		}

		static object Dispatch(Type type, NativeObject target, string className, string selector, object[] args)
		{
			string name = selector.Split(':')[0];
			int count = selector.Count(c => c == ':');
			var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			var m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
			if (m != null) return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Coerce(args, m.GetParameters()), null);
			if (target != null && count == 1 && name.StartsWith("set")) { target.Values[name.Substring(3)] = args[0]; return null; }
			if (target != null && count == 0 && target.Values.ContainsKey(name)) return target.Values[name];
			throw new InvalidOperationException((target == null ? "+[" : "-[") + className + " " + selector + "]: unrecognized selector");
		}

		static object CallManaged(NSObject obj, string selector, object[] args)
		{
			var m = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.GetCustomAttribute<ExportAttribute>(true)?.Selector == selector);
			return m == null ? null : m.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, ToManaged(args, m.GetParameters()), null);
		}

		static object[] Coerce(object[] args, ParameterInfo[] ps)
		{
			var r = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				var a = args[i];
				var t = ps[i].ParameterType;
				r[i] = a == null || t.IsInstanceOfType(a) ? a : t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(a)) : Convert.ChangeType(a is Enum ? Convert.ToInt64(a) : a, t);
			}
			return r;
		}

		static object[] ToNative(object[] args) { return args.Select(ToNative).ToArray(); }

		static object ToNative(object a)
		{
			if (a is NSString s) return s.ToString();
			if (a is object[] arr) return arr.Select(ToNative).ToArray();
			if (a is NSObject o) return (object)Peer(o) ?? o;
			return a;
		}

		static object ToManaged(object a)
		{
			if (a is NativeObject n) return ManagedPeer(n);
			if (a is object[] arr) return arr.Select(ToManaged).ToArray();
			return a;
		}

		static object[] ToManaged(object[] args, ParameterInfo[] ps)
		{
			var r = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				var a = i < args.Length ? ToManaged(args[i]) : null;
				var t = ps[i].ParameterType;
				var proxy = ps[i].GetCustomAttribute<BlockProxyAttribute>();
				if (a is Delegate d && !t.IsInstanceOfType(a) && proxy != null)
					a = proxy.Type.GetMethod("Create", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { d });
				else if (a is string str && typeof(NSString).IsAssignableFrom(t)) a = new NSString(str);
				else if (a is object[] arr && t.IsArray) { var x = Array.CreateInstance(t.GetElementType(), arr.Length); for (int j = 0; j < arr.Length; j++) x.SetValue(arr[j] is string e && t.GetElementType() != typeof(string) ? new NSString(e) : arr[j], j); a = x; }
				else if (a != null && !t.IsInstanceOfType(a)) a = Coerce(new[] { a }, new[] { ps[i] })[0];
				r[i] = a;
			}
			return r;
		}

		static Type NativeClass(string name, bool required)
		{
			Type t = Lookup(classes, name);
			if (t == null && required) throw new InvalidOperationException("no native class " + name + " is linked");
			return t;
		}

		static Type ManagedType(string name) { return Lookup(managedTypes, name); }

		static Type Lookup(Dictionary<string, Type> map, string name)
		{
			lock (gate)
			{
				Type t;
				if (!map.TryGetValue(name, out t) && AppDomain.CurrentDomain.GetAssemblies().Length != seen) { Scan(); map.TryGetValue(name, out t); }
				return t;
			}
		}

		/// <summary>Registers native classes ([NativeClass]) and wrapper types ([Register(name, true)]) of newly loaded
		/// assemblies, loading first the native libraries their [assembly: LinkWith] names.</summary>
		static void Scan()
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				foreach (var link in asm.GetCustomAttributes<LinkWithAttribute>())
					try { Assembly.Load(new AssemblyName(link.LibraryName)); } catch (Exception) { }
			var all = AppDomain.CurrentDomain.GetAssemblies();
			seen = all.Length;
			foreach (var asm in all)
			{
				if (asm.IsDynamic || !scanned.Add(asm)) continue;
				if (asm != typeof(NSObject).Assembly && !asm.GetReferencedAssemblies().Any(r => r.Name == typeof(NSObject).Assembly.GetName().Name)) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (var t in types)
				{
					var nc = t.GetCustomAttribute<NativeClassAttribute>(false);
					if (nc != null) foreach (var n in nc.Names) classes[n] = t;
					var reg = t.GetCustomAttribute<RegisterAttribute>(false);
					if (reg != null && reg.IsWrapper && reg.Name != null && typeof(NSObject).IsAssignableFrom(t)) managedTypes[reg.Name] = t;
				}
			}
		}
	}
}
