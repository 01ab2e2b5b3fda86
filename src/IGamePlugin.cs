/// <summary>
/// A part of the game the loader starts once the boot checks pass (BaseMain, the game base).
/// </summary>
public interface IGamePlugin
{
    void Start();
}
