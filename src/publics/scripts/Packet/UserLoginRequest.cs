/*
 * Login request carrying only a UUID string, like user creation.
 */
using System;

namespace NetModule.Protocol
{
	public class UserLoginRequest
	{
		public string UUID;
	}
}
