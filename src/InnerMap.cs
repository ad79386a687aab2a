/*
 * Supplies a mini-map image's RectTransform, fetched once and cached. It also gives a radius equal
 * to the smaller of the corner's x and y offsets from the pivot.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[AddComponentMenu("MiniMap/Inner map")]
public class InnerMap : MonoBehaviour {

	private RectTransform _innerMapRect;

	public RectTransform InnerMapRect
	{
		get
		{

			if(!_innerMapRect)
				{
					_innerMapRect=GetComponent<RectTransform>();
	
			}
			return _innerMapRect;
		}
	}
	
	public float getMapRadius()
	{

		Vector3[] mapCorners = new Vector3[4];
		// For a centred 200 by 100 rect, the bottom-left corner is (-100,-50), which gives a
		// radius of 50.
		InnerMapRect.GetLocalCorners(mapCorners);
		float mapRadius;
		if(Mathf.Abs(mapCorners[0].x) < Mathf.Abs(mapCorners[0].y)){

			mapRadius = Mathf.Abs(mapCorners[0].x);
		}else{
			mapRadius = Mathf.Abs(mapCorners[0].y);
		}
		
		return mapRadius;
	}
	
}
