/*
 * Declares an interface with no members, so implementing it requires nothing.
 */
namespace resource
{
    public interface IDump
    {
    }
}
