/*
 * Two states for a draggable label: resting normally, or being dragged.
 */
using CoreGraphics;
using Foundation;
using Newtonsoft.Json;
using ObjCRuntime;
using UIKit;

namespace ALVOVIA
{
    public enum DraggableLabelState {
        Normal,
        Dragging
    }
}
