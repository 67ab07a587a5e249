// 인앱 결제 관리
public class IAPManager
{
	public bool m_bInit;		// 결제 모듈 초기화 완료
}
