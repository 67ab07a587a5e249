public class Define
{
	// 아이템 판매 메뉴 (QDataStore.BuyType)
	public enum BuyMenu
	{
		All = 0,
		InGame,
		InGameAndStore,
	}
}
