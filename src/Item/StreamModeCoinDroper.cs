/*
 * While isDropping is set, drops zemboost coins at random x positions along the world bound's
 * maximum z every millisecond seconds of Time.fixedTime, and flags each coin with
 * IsTakeOrLooseItem.
 */
using System;
using UnityEngine;

public class StreamModeCoinDroper : MonoBehaviour
{
	
	private float dropPositionZ= 0;
	private float dropMinX= 0;
	private float dropMaxX= 0;
  private float nextDropTime= 0;
  public bool isDropping = false;

  public int zemboost = 1;
  public float millisecond = 0.5f;

  static StreamModeCoinDroper instance = null;
  /// <summary>
  /// Finds the scene instance on first access and caches it; if none exists it returns null and
  /// searches again on the next access.
  /// </summary>
  public static StreamModeCoinDroper Get 
  {
    get {
      if( null == instance )
      {
        instance = UnityEngine.Object.FindObjectOfType(typeof(StreamModeCoinDroper)) as StreamModeCoinDroper;
      }
      return instance; 
    }
  }

  // Use this for initialization
  void Start ()
  {
      dropPositionZ = Global.Bound.worldBound.max.z;
      dropMinX = Global.Bound.worldBound.min.x;
      dropMaxX = Global.Bound.worldBound.max.x;
  }

  // Update is called once per frame
  void Update ()
  {
    if (false == isDropping)
    {
      return;
    }

    // nextDropTime starts at 0, so the first batch drops on the first frame after dropping starts;
    // with zemboost 2 and 0.5 seconds that is about four coins per second.
    if (Time.fixedTime > nextDropTime)
    {
      for (int i = 0; i < zemboost; ++i)
      {
          GameObject coinObj = RewardInfo.CreateItem(new Vector3(UnityEngine.Random.Range(dropMinX, dropMaxX),
                                                      0f, dropPositionZ), INGAME_ITEM_ID.eCOIN);
          ItemBehavior itemBhv = coinObj.GetComponent<ItemBehavior>();

          if (null != itemBhv)
          {
              itemBhv.IsTakeOrLooseItem = true;
          }
      }

      nextDropTime = Time.fixedTime + millisecond;
    }
  }
}
