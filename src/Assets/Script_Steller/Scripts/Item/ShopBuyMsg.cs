public class ShopBuyMsg
{
	public int BuyItemIndex;	// 결제한 아이템
}
