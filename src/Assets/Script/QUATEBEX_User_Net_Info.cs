// NetPlayManager names `using QUATEBEX_User_Net_Info;`; the packets it reads and writes (REQ_/RES_
// classes) stand in the global namespace.
namespace QUATEBEX_User_Net_Info
{
}
