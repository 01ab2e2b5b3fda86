/// <summary>
/// Gets a progress rate, 0..1 (TimeRate.UpdateEvent).
/// </summary>
public delegate void SetRateFunc(float rate);
