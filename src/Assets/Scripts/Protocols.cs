// BossDestroyEffect names `using Protocols;`; what it uses (the game info and the network packets) stands
// in the global namespace.
namespace Protocols
{
}
