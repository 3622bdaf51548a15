using ALVOVIA.WebApi;

namespace ALVOVIA
{
    public static partial class CommonHelper
    {
        /// <summary>
        /// The text the server answers for a path (or full address); waits for it.
        /// </summary>
        public static string GetDataFromHttpResponse(string path)
        {
            return HttpClientHelper.GetStringAsync(path).Result;
        }
    }
}
