/*
 * Item purchase request: user, item slot, count and total gold.
 */
using System;

namespace NetModule.Protocol
{
	public class UserItemBuyRequest
	{
		public UInt64 UserIdx;
		public int ItemSlot;
		public int ItemCount;
		public int TotalGold;
	}
}
