/// <summary>
/// Text for a progress, e.g. "(42.00%)" or "3/10", from loaded and total.
/// </summary>
public delegate string ProgressFormater(float cur, float max);
