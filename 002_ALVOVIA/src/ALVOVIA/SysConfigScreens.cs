/*
 * Registers two empty view controllers by name so storyboards or native code can create them.
 */
using Foundation;
using UIKit;

namespace ALVOVIA
{
    [Register("FAQViewController")]
    public class FAQViewController : UIViewController
    {
    }

    [Register("SysConfigSetFontViewController")]
    public class SysConfigSetFontViewController : UIViewController
    {
    }
}
