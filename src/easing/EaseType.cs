namespace easing
{
    /// <summary>
    /// The curve families, in the row order of EaseUtils' table.
    /// </summary>
    public enum EaseType
    {
        Linear = 0,
        Back,
        Bounce,
        Circ,
        Cubic,
        Expo,
        Quad,
        Quart,
        Quint,
        Sine,
        Strong,
    }
}
