/*
 * Checks two parts on their own, outside any menu: the microphone level and the minimap's radius
 * and arrow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests {
	[Fact]
	public void MicInputReportsTheHighestSquaredSampleOfTheLast128WhileInFocus () {
		Game.Start();
		new GameObject("Microphone").AddComponent<MicInput>();
		Microphone.Record(Enumerable.Repeat(0.5f, 100).ToArray());
		Host.Frame();
		Assert.Equal(0, MicInput.MicLoudness);

		var samples = new float[300];
		// Of 300 samples the last 128 are indices 172 to 299, so 0.9 at 50 is left out and −0.6 at
		// 200 counts, squared to 0.36.
		samples[50] = 0.9f;
		samples[200] = -0.6f;
		Microphone.Record(samples);
		Host.Frame();
		Assert.Equal(0.36f, MicInput.MicLoudness, 5);

		Host.Focus(false);
		Assert.False(Microphone.IsRecording(null));
		Host.Focus(true);
		Assert.True(Microphone.IsRecording(null));
	}

	[Fact]
	public void MinimapRadiusIsTheSmallerHalfExtentAndTheArrowTakesAWorldRotation () {
		Game.Start();
		InnerMap map = new GameObject("Map", typeof(RectTransform)).AddComponent<InnerMap>();
		((RectTransform)map.transform).sizeDelta = new Vector2(200, 120);
		Assert.Equal(60, map.getMapRadius());
		((RectTransform)map.transform).sizeDelta = new Vector2(90, 300);
		Assert.Equal(45, map.getMapRadius());

		MapArrow arrow = new GameObject("Arrow", typeof(RectTransform)).AddComponent<MapArrow>();
		arrow.transform.parent = map.transform;
		// With the map turned 30° about z, a world rotation of 90° must leave the arrow at 60° in
		// local terms.
		map.transform.rotation = Quaternion.Euler(0, 0, 30);
		arrow.rotate(Quaternion.Euler(0, 0, 90));
		Assert.Equal(60, arrow.transform.localEulerAngles.z, 3);
	}
}
