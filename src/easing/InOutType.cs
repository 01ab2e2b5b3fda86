namespace easing
{
    /// <summary>
    /// Which end of a curve eases, in the column order of EaseUtils' table.
    /// </summary>
    public enum InOutType
    {
        In = 0,
        Out = 1,
        InOut = 2,
    }
}
