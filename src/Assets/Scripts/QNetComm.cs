// QUseNetworkHelper names `using QNetComm;`; the packets it sends and reads (REQ_/RES_ classes) and
// NetPlayManager stand in the global namespace.
namespace QNetComm
{
}
