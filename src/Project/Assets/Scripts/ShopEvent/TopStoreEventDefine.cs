using UnityEngine;

public class SaleInfo
{
	public int m_SubType;			// 원하는 캐논or 스킬의 타입
	public int	m_SaleType;			// 세일 할인가 타입

	/// <summary>
	/// m_SaleType 0–4 maps to 5, 10, 20, 30 or 50 percent; any other value gives 0.
	/// </summary>
	public int GetSaleRate()
	{ 
		switch( m_SaleType )
		{
		case 0 : 
			return 5;
		case 1 : 
			return 10;
		case 2 : 
			return 20;
		case 3 : 
			return 30;
		case 4 : 
			return 50;
		}
		return 0;
	}
	
}

public class ShopEventInfo
{
	public int m_SaleId;				// 이벤트 상품 아이디
	public STORE_UITYPE m_SupplyType;	// 담당하는 재화의 타입
	public int m_SubType;				// 원하는 캐논or 스킬의 타입
	public int m_BeforePrice;			// 이전 
	public int m_SalePrice;				// 할인된 가격
	public int m_DiscountRate; 			// 할인 값
}
