// The boss skills name `using QDataAccess;` for the data table rows. The rows themselves
// (QDataBossSkill and the other QData classes) stand in the global namespace, read by GaldeVioDataMgr.
namespace QDataAccess
{
}
