/*
 * Read-only resource key view: type, group, 64-bit instance, and its halves.
 */
namespace Sims4.GameData.Component.Keys
{
    public interface IResourceKey
    {
        uint Type { get; }
        uint Group { get; }
        ulong Instance { get; }
        uint InstanceLo { get; }
        uint InstanceHi { get; }
    }
}
