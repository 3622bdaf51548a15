namespace ALVOVIA
{
    /// <summary>
    /// What a DraggableLabel reports: the end of a drag (the label still at its drop position) and taps.
    /// </summary>
    public abstract class DraggableLabelDelegate
    {
        public abstract void DraggableLabelDragEnd(DraggableLabel label);

        public abstract void DraggableLabelDidTouchedInSide(DraggableLabel label);

        public virtual void Log(string msg)
        {
        }
    }
}
