/// <summary>
/// Text style names; TextStyleUtils.GetColor gives DarkBrown its colour, others white.
/// </summary>
public enum TextStyleId
{
    None,
    DarkBrown,
}
