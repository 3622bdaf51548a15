using System.IO;
using System.Threading.Tasks;
using Foundation;

namespace ALVOVIA.WebApi
{
    public static partial class WebCommon
    {
        /// <summary>
        /// Deletes the app's cached files: everything under the sandbox's Caches folder and the cache paths of ApiGlobal.
        /// </summary>
        public static Task ClearFileCacheAsync()
        {
            return Task.Run(() =>
            {
                var caches = NSSearchPath.GetDirectories(NSSearchPathDirectory.CachesDirectory, NSSearchPathDomain.User)[0];
                foreach (var dir in new[] { caches, ApiGlobal.WebViewImageCachePath, ApiGlobal.NewsFormatInfoCachePath })
                {
                    if (!Directory.Exists(dir))
                        continue;
                    foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                        File.Delete(file);
                }
            });
        }
    }
}
