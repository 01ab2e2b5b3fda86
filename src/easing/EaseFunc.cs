namespace easing
{
    /// <summary>
    /// An easing curve: t = time passed, b = start value, c = change, d = duration.
    /// </summary>
    public delegate float EaseFunc(float t, float b, float c, float d);
}
