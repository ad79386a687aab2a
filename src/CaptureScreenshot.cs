/*
 * Stores only inspector-editable fields: an SCQuality enum whose values start at 1, two strings
 * and a private counter.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour
{
      public enum SCQuality { LOW = 1, MEDIUM, GOOD, HIGH, FANTASTIC };

      public SCQuality quality = SCQuality.LOW;
      public string path = "/users/alexsample/desktop/4";
	  public string fileName = "Screenshot";
     int fileNo;
}
