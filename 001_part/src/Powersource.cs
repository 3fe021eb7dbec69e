/// <summary>
/// Names the ways power can be supplied, with None last.
/// </summary>
public enum Powersource
{
    PowerbyDragAndFreeMovement,
    PowerbyFreeMovement,
    PowerbyHoldAndSinus,
    PowerbyHoldAndLoop,
    None
}
