/*
 * Defines three message kinds (error, success and info) and an internal contract that supplies a
 * style sheet for each message view.
 */
using System.Timers;
using UIKit;
using CoreGraphics;
using Foundation;

namespace MessageBar {
	public enum MessageType
	{
		Error,
		Success,
		Info
	}

	internal interface IStyleSheetProvider {
		MessageBarStyleSheet StyleSheetForMessageView(MessageView messageView);
	}

}
