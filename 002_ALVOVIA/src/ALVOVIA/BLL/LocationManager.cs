#if __UNIFIED__
using UIKit;
using Foundation;
using CoreLocation;
#else
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using MonoTouch.CoreLocation;
#endif

namespace ALVOVIA.BLL
{
    /// <summary>
    /// 位置管理器
    /// </summary>
    public class LocationManager
    {
        public LocationManager()
        {
           
        }
    }


}
