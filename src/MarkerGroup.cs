/*
 * Exposes the component's RectTransform through a lazily cached property; RequireComponent ensures
 * GetComponent can find one.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    public RectTransform MarkerGroupRect
    {
        get
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, so it is
            // fetched again.
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    private RectTransform _rectTransform;
}
