// Stand-in for CoreAnimation of Xamarin.iOS: CALayer (the layer tree and its look), CABasicAnimation, CATransaction, CATransform3D.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
	public class CALayer : NSObject
	{
		public static readonly NSString GravityResize = new NSString("resize");
		public static readonly NSString GravityResizeAspect = new NSString("resizeAspect");

		readonly List<CALayer> sublayers = new List<CALayer>();
		readonly Dictionary<string, CAAnimation> animations = new Dictionary<string, CAAnimation>();

		public CALayer() { }
		public CALayer(IntPtr handle) : base(handle) { }

		public CGRect Bounds { get; set; }
		public CGPoint Position { get; set; }
		public CGPoint AnchorPoint { get; set; } = new CGPoint(0.5, 0.5);

		/// <summary>Derived from Position, Bounds and AnchorPoint, as on the phone.</summary>
		public CGRect Frame
		{
			// This stub ignores Transform, so the frame always comes from position, bounds and
			// anchor point alone, while Core Animation's frame is the bounding box of the
			// transformed bounds.
			get { return new CGRect(Position.X - Bounds.Width * AnchorPoint.X, Position.Y - Bounds.Height * AnchorPoint.Y, Bounds.Width, Bounds.Height); }
			set
			{
				Bounds = new CGRect(Bounds.X, Bounds.Y, value.Width, value.Height);
				Position = new CGPoint(value.X + value.Width * AnchorPoint.X, value.Y + value.Height * AnchorPoint.Y);
			}
		}

		public bool Hidden { get; set; }
		public CGImage Contents { get; set; }
		public string ContentsGravity { get; set; } = GravityResize;
		public bool NeedsDisplayOnBoundsChange { get; set; }
		public CATransform3D Transform { get; set; } = CATransform3D.Identity;
		public nfloat CornerRadius { get; set; }
		public bool MasksToBounds { get; set; }
		public CGColor BorderColor { get; set; }
		public nfloat BorderWidth { get; set; }
		public CGColor BackgroundColor { get; set; }

		public CALayer SuperLayer { get; private set; }
		public CALayer[] Sublayers { get { return sublayers.Count == 0 ? null : sublayers.ToArray(); } }

		public void AddSublayer(CALayer layer)
		{
			layer.RemoveFromSuperLayer();
			sublayers.Add(layer);
			layer.SuperLayer = this;
		}

		/// <summary>Puts newLayer where oldLayer was; nothing happens when oldLayer is not a sublayer.</summary>
		public void ReplaceSublayer(CALayer oldLayer, CALayer newLayer)
		{
			int i = sublayers.IndexOf(oldLayer);
			if (i < 0) return;
			newLayer.RemoveFromSuperLayer();
			i = sublayers.IndexOf(oldLayer);
			sublayers[i] = newLayer;
			newLayer.SuperLayer = this;
			oldLayer.SuperLayer = null;
		}

		public void RemoveFromSuperLayer()
		{
			SuperLayer?.sublayers.Remove(this);
			SuperLayer = null;
		}

		/// <summary>Runs the animation for its duration on the main loop; at the end it is removed unless RemovedOnCompletion is false.</summary>
		public void AddAnimation(CAAnimation animation, string key)
		{
			var copy = animation.Copy();
			key = key ?? Guid.NewGuid().ToString();
			animations[key] = copy;
			MainLoop.Schedule(TimeSpan.FromSeconds(Math.Max(copy.Duration, 0)), () =>
			{
				if (copy.RemovedOnCompletion && animations.TryGetValue(key, out var a) && a == copy) animations.Remove(key);
				return null;
			});
		}
	}

	public static class CAFillMode
	{
		public static readonly NSString Removed = new NSString("removed");
		public static readonly NSString Forwards = new NSString("forwards");
	}

	public class CAAnimation : NSObject
	{
		public double Duration { get; set; } = 0.25;
		public bool RemovedOnCompletion { get; set; } = true;
		public string FillMode { get; set; } = CAFillMode.Removed;
		internal virtual CAAnimation Copy() { return (CAAnimation)MemberwiseClone(); }
	}

	public class CABasicAnimation : CAAnimation
	{
		public static CABasicAnimation FromKeyPath(string path) { return new CABasicAnimation { KeyPath = path }; }
		public string KeyPath { get; set; }
		public NSObject From { get; set; }
		public NSObject To { get; set; }
		public void SetFrom(NSObject value) { From = value; }
		public void SetTo(NSObject value) { To = value; }
	}

	/// <summary>Begin/Commit group changes; the duration and actions flag apply within the group (no implicit animations here).</summary>
	public static class CATransaction
	{
		static readonly Stack<(double, bool)> saved = new Stack<(double, bool)>();
		public static double AnimationDuration { get; set; } = 0.25;
		public static bool DisableActions { get; set; }
		public static void Begin() { saved.Push((AnimationDuration, DisableActions)); }
		public static void Commit() { if (saved.Count > 0) (AnimationDuration, DisableActions) = saved.Pop(); }
	}

	public struct CATransform3D
	{
		public nfloat m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44;

		public static readonly CATransform3D Identity = new CATransform3D { m11 = 1, m22 = 1, m33 = 1, m44 = 1 };

		public static CATransform3D MakeScale(nfloat sx, nfloat sy, nfloat sz) { return new CATransform3D { m11 = sx, m22 = sy, m33 = sz, m44 = 1 }; }

		/// <summary>Rotation by angle about the axis (x, y, z); a zero axis gives the identity, as on the phone.</summary>
		public static CATransform3D MakeRotation(nfloat angle, nfloat x, nfloat y, nfloat z)
		{
			double len = Math.Sqrt((double)(x * x + y * y + z * z));
			if (len == 0) return Identity;
			double ux = (double)x / len, uy = (double)y / len, uz = (double)z / len, c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
			return new CATransform3D
			{
				m11 = (nfloat)(t * ux * ux + c), m12 = (nfloat)(t * ux * uy + s * uz), m13 = (nfloat)(t * ux * uz - s * uy),
				m21 = (nfloat)(t * ux * uy - s * uz), m22 = (nfloat)(t * uy * uy + c), m23 = (nfloat)(t * uy * uz + s * ux),
				m31 = (nfloat)(t * ux * uz + s * uy), m32 = (nfloat)(t * uy * uz - s * ux), m33 = (nfloat)(t * uz * uz + c),
				m44 = 1,
			};
		}

		public override string ToString() { return "[" + m11 + " " + m12 + " " + m21 + " " + m22 + " " + m41 + " " + m42 + "]"; }
	}
}
