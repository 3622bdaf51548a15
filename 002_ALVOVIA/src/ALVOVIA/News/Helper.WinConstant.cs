using UIKit;

namespace ALVOVIA
{
    public partial class Helper
    {
        /// <summary>
        /// Sizes of the phone's screen.
        /// </summary>
        public static class WinConstant
        {
            public static nfloat WIDTH
            {
                get { return UIScreen.MainScreen.Bounds.Width; }
            }

            public static nfloat HEIGHT
            {
                get { return UIScreen.MainScreen.Bounds.Height; }
            }
        }

        /// <summary>
        /// A height given for the 568-point screen, scaled to this one.
        /// </summary>
        public static nfloat _Y(nfloat y)
        {
            return y * WinConstant.HEIGHT / 568;
        }
    }
}
