/// <summary>
/// A texture that arrives later.
/// </summary>
public interface IDynTexture
{
}
