// NetModuleMgr names `using NetModule.Protocol;` for the request packets it sends (UserLoginRequest,
// PlaneCreateRequest, GameStartRequest and the others).
namespace NetModule.Protocol
{
}
