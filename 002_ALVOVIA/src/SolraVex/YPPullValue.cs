/*
 * Shared defaults for the pull header and footer: colours, animation time, and the pull distances
 * that arm and trigger them.
 */
using UIKit;

namespace SolraVex
{
    public class YPPullValue
    {
        public static UIImage DEFAULT_ARROW_IMAGE = null;
        /// <summary>
        /// Each colour component is divided by 255 to give the 0 to 1 range UIColor expects.
        /// </summary>
        public static UIColor DEFAULT_BACKGROUND_COLOR = new UIColor(226.0f / 255.0f, 231.0f / 255.0f, 237.0f / 255.0f, 1.0f);
        public static UIColor DEFAULT_TEXT_COLOR = new UIColor(87.0f / 255.0f, 108.0f / 255.0f, 137.0f / 255.0f, 1.0f);

        public const UIActivityIndicatorViewStyle DEFAULT_ACTIVITY_INDICATOR_STYLE = UIActivityIndicatorViewStyle.Gray;
        public const float FLIP_ANIMATION_DURATION = 0.18f;

        public const float PULL_AREA_HEIGTH = 60.0f;
        public const float PULL_AREA_FOOTER_HEIGTH = 10.0f;
        public const float PULL_TRIGGER_HEIGHT = 65.0f;
        /// <summary>
        /// A leading zero does not make an octal literal in C#; the value is 15.
        /// </summary>
        public const float PULL_TRIGGER_FOOTER_HEIGHT = 015.0f;

        public const int aMinute = 60;
        public const int anHour = 3600;
        public const int aDay = 86400;

        public YPPullValue()
        {

        }


    }
}
