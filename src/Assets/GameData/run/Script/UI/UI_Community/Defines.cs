// PartyInviteItem names `using Defines;`; what it uses stands in the global namespace.
namespace Defines
{
}
