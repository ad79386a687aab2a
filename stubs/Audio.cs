// Stand-in for Unity's audio and the phone's microphone: AudioSource keeps its settings and its
// playing or paused state and makes no sound; AudioClip holds samples; Resources.Load gives a
// blank clip, since the game's sounds are not in the source; AudioMixer is empty.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		int length;
		readonly Dictionary<int, float> data = new Dictionary<int, float>();

		public int samples {
			get { return length; }
		}

		internal AudioClip(string name, int lengthSamples) {
			this.name = name;
			length = lengthSamples;
		}

		public AudioClip() {
		}

		/// <summary>
		/// Reads from offsetSamples on, wrapping at the end; samples never written are silent.
		/// </summary>
		public bool GetData(float[] data, int offsetSamples) {
			if(length == 0) {
				return false;
			}
			for(int i = 0; i < data.Length; i++) {
				float sample;
				data[i] = this.data.TryGetValue((offsetSamples + i) % length, out sample) ? sample : 0;
			}
			return true;
		}

		public bool SetData(float[] data, int offsetSamples) {
			if(length == 0) {
				return false;
			}
			for(int i = 0; i < data.Length; i++) {
				this.data[(offsetSamples + i) % length] = data[i];
			}
			return true;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float spatialBlend;
		bool playing, paused;

		public bool isPlaying {
			get { return playing && !paused; }
		}

		public void Play() {
			playing = true;
			paused = false;
		}

		public void Stop() {
			playing = false;
			paused = false;
		}

		public void Pause() {
			paused = true;
		}

		public void UnPause() {
			paused = false;
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return new AudioClip(path, 0);
		}
	}

	/// <summary>
	/// One device. Start gives the clip it records into; the host feeds it with Record, and
	/// GetPosition is the samples recorded since Start, wrapping when looping.
	/// </summary>
	public static class Microphone {
		static AudioClip clip;
		static int position;
		static bool recording, looping;

		public static string[] devices {
			get { return new[] { "Microphone" }; }
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			clip = new AudioClip("Microphone", lengthSec * frequency);
			position = 0;
			recording = true;
			looping = loop;
			return clip;
		}

		public static void End(string deviceName) {
			recording = false;
		}

		public static bool IsRecording(string deviceName) {
			return recording;
		}

		public static int GetPosition(string deviceName) {
			return recording ? position : 0;
		}

		public static void Record(float[] samples) {
			if(!recording) {
				return;
			}
			clip.SetData(samples, position);
			position = looping ? (position + samples.Length) % clip.samples : System.Math.Min(position + samples.Length, clip.samples);
		}
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
	}
}
