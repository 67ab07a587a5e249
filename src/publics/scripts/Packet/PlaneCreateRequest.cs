/*
 * Plane creation request: user index, plane id and one int per stat; LitJson writes each public
 * field under its own name.
 */
using System;

namespace NetModule.Protocol
{
	public class PlaneCreateRequest
	{
		public UInt64 UserIdx;
		public int PlaneID;
		public int Class;
		public int Bullet;
		public int BombGuage;
		public int Engine;
		public int Amor;
		public int Weapon;
		public int Serve;
		public int BonusGold;
		public int Plazma;
		public int Magnetic;
		public int Charge;
		public int Guided;
		public int Laser;
	}
}
