/*
 * On click, merges the widget bounds of everything under destroyObject and adds a TweenPosition
 * whose aak x is the negated sum of camera.GetScreenWidth() and that width, with abr set to 0.5.
 */
using UnityEngine;

public class StartButtonEvent : MonoBehaviour {
  public GameObject destroyObject;


  void Start()
  {
  }

  void Update()
  {
  
  }

  void OnClick()
  {
    var tweenObjList = destroyObject.GetComponentsInChildren<Transform>();
    var t = destroyObject.transform;

    var rect = new Bounds(Vector3.zero, Vector3.zero);
    
    foreach (var obj in tweenObjList)
    {
      var r =  NGUIMath.CalculateRelativeWidgetBounds(t, obj);
      rect.Encapsulate(r);
    }

    {
      var tweenPos = destroyObject.AddComponent<TweenPosition>();
      tweenPos.aak = new Vector3(-(camera.GetScreenWidth()+rect.size.x), 0, 0);
      tweenPos.abr = 0.5f;
    }
    }
  }
