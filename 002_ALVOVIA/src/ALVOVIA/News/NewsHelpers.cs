using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using MBProgressHUD;
using Newtonsoft.Json;
using ToastIOS;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Small helpers the news screens share.
    /// </summary>
    public static class AppCM
    {
        /// <summary>
        /// The news home on screen; category sorting tells it what to show next.
        /// </summary>
        public static ArticleCatViewController PCurrentArticleCat;

        /// <summary>
        /// Colour of a "#rrggbb" text.
        /// </summary>
        public static UIColor HexStringToColor(string hex)
        {
            return Tools.ToUIColor(int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber));
        }

        public static nfloat DistanceBetweenPoints(CGPoint a, CGPoint b)
        {
            return (nfloat)Math.Sqrt((double)((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)));
        }

        /// <summary>
        /// The first view of that type in the tree under root (root included).
        /// </summary>
        public static UIView FindView(Type type, UIView root)
        {
            if (root == null || type.IsInstanceOfType(root))
            {
                return root;
            }
            return root.Subviews.Select(v => FindView(type, v)).FirstOrDefault(v => v != null);
        }

        public static void RunAfterDelay(Action action, double seconds)
        {
            NSTimer.CreateScheduledTimer(seconds, t => action());
        }

        /// <summary>
        /// Usage statistics of the pull views; there is no statistics service, so nothing is sent.
        /// </summary>
        public static Task AsyncTipStatisticsUser(string code)
        {
            return Task.CompletedTask;
        }
    }

    public static class Tools
    {
        /// <summary>
        /// Set while the share is for a news tip-off.
        /// </summary>
        public static bool baoliao;

        public static nfloat ScreenWidth
        {
            get { return UIScreen.MainScreen.Bounds.Width; }
        }

        public static nfloat ScreenHeight
        {
            get { return UIScreen.MainScreen.Bounds.Height; }
        }

        public static UIColor ToUIColor(int rgb)
        {
            return UIColor.FromRGB((rgb >> 16) & 0xff, (rgb >> 8) & 0xff, rgb & 0xff);
        }

        /// <summary>
        /// An image from the web (an http address) or from the app's bundle; null when there is none.
        /// </summary>
        public static UIImage GetImage(string pathOrUrl, bool cache)
        {
            if (pathOrUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    using (var client = new System.Net.Http.HttpClient())
                    {
                        return UIImage.LoadFromData(NSData.FromArray(client.GetByteArrayAsync(pathOrUrl).Result));
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return UIImage.FromFile(pathOrUrl);
        }
    }

    public static partial class CommonHelper
    {
        /// <summary>
        /// The user's points as last told by the server.
        /// </summary>
        public static UserScore UserScore;

        public static nfloat ScreenHeight
        {
            get { return UIScreen.MainScreen.Bounds.Height; }
        }

        /// <summary>
        /// A "loading" HUD shown over the view.
        /// </summary>
        public static MTMBProgressHUD ShowPreloader(UIView view)
        {
            var hud = new MTMBProgressHUD(view)
            {
                RemoveFromSuperViewOnHide = true,
                Mode = MBProgressHUDMode.Indeterminate,
                LabelText = "加载中..."
            };
            view.AddSubview(hud);
            hud.Show(true);
            return hud;
        }
    }

    public static class JsonUtil
    {
        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class ToastUtil
    {
        public static void MakeText(UIView view, string text, int seconds)
        {
            Toast.MakeText(text, seconds * 1000).Show();
        }
    }

    public static class DSAlert
    {
        /// <summary>
        /// An alert with an ok and a cancel button; the handler of the pressed one gets its index.
        /// </summary>
        public static void Alert(string message, string title, string ok, string cancel, Action<int> onOk, Action<int> onCancel)
        {
            var alert = new UIAlertView(title, message, null, ok, cancel);
            alert.Clicked += (s, e) =>
            {
                var action = e.ButtonIndex == 0 ? onOk : onCancel;
                if (action != null)
                {
                    action((int)e.ButtonIndex);
                }
            };
            alert.Show();
        }
    }
}
