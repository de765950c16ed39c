// Replacement of the EvvaVex library under test: creates library objects by interface name.
namespace Zentevik.EvvaVex.Public.Interfaces.Miscellaneous
{
    public interface IBroker
    {
        object CreateInstance(string name);
    }
}
