/// <summary>
/// Progress of a load, in any unit (bytes, files, percent).
/// </summary>
public interface IProgress
{
    float GetLoaded();
    float GetTotal();
}
