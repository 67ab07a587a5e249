/*
 * Behaves exactly as PlayerSubBullet; Update only calls the base loop.
 */
using UnityEngine;

public class SidePlayerSubBullet : PlayerSubBullet
{
	
    //更新
    protected override void Update()
    {
	   
        base.Update();
    }
}
