/*
 * Plane delete request naming the user and the plane by 64-bit indexes.
 */
using System;

namespace NetModule.Protocol
{
	public class PlaneDeleteRequest
	{
		public UInt64 UserIdx;
		public UInt64 PlaneIdx;
	}
}
