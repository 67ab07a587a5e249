/*
 * Game start request: the user's index and five item slots, one field each.
 */
using System;

namespace NetModule.Protocol
{
	public class GameStartRequest
	{
		public UInt64 UserIdx;
		public int ItemSlot1;
		public int ItemSlot2;
		public int ItemSlot3;
		public int ItemSlot4;
		public int ItemSlot5;
	}
}
