using UnityEngine;

public static class IProgressHelper
{
    /// <summary>
    /// loaded/total in 0..1; 0 when the total is not known yet.
    /// </summary>
    public static float GetRate(IProgress p)
    {
        float total = p.GetTotal();
        return total > 0 ? Mathf.Clamp01(p.GetLoaded() / total) : 0;
    }
}
