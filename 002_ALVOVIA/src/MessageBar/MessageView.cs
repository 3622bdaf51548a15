using UIKit;

namespace MessageBar
{
    /// <summary>
    /// A message shown in the bar.
    /// </summary>
    public class MessageView : UIView
    {
    }

    /// <summary>
    /// The look of a message view.
    /// </summary>
    public class MessageBarStyleSheet
    {
    }
}
