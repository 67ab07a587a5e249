/*
 * Save request: user index with Lv, Exp, Score, Gold and Cristal values.
 */
using System;

namespace NetModule.Protocol
{
	public class UserSaveRequest
	{
		public UInt64 UserIdx;
		public int Lv;
		public int Exp;
		public int Score;
		public int Gold;
		public int Cristal;
	}
}
