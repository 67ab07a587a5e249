// BossHoldLaserSkill names `using QLib;`; what it uses (the boss skill and data classes) stands in the
// global namespace.
namespace QLib
{
}
