/// <summary>
/// The boot's managers, as BaseMM holds the base layer's: the game loader Main starts.
/// </summary>
public static class MM
{
    public static GameLoaderControl game_loader = new GameLoaderControl();
}
