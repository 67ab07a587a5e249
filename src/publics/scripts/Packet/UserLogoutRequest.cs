/*
 * Logout request; it carries only the user's 64-bit index.
 */
using System;

namespace NetModule.Protocol
{
	public class UserLogoutRequest
	{
		public UInt64 UserIdx;
	}
}
