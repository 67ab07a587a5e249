// NetPlayManager and NetModuleMgr name `using NetModule;`; what NetPlayManager uses stands in the
// global namespace.
namespace NetModule
{
}
