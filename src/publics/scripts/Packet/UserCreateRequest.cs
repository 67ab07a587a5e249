/*
 * User creation request; it carries only a UUID string.
 */
using System;

namespace NetModule.Protocol
{
	public class UserCreateRequest
	{
		public string UUID;
	}
}
