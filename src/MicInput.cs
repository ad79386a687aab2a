using UnityEngine;

public class MicInput : MonoBehaviour
{

	public static float	MicLoudness;
	
	private string _device;
	
	//	mic initialization
	void InitMic(){
		// Falls back to the first listed device when none was set; with no microphone the empty
		// array throws.
		if (_device == null) _device = Microphone.devices[ 0 ];
		// Records into a looping 999-second clip at 44100 Hz, so the write position wraps back to
		// zero.
		_clipRecord = Microphone.Start(_device, true, 999, 44100);
	}			
	
	void	StopMicrophone()
	{
		Microphone.End(_device);
	}
	
	//	get data from microphone into audioclip
	float	LevelMax()
	{
		float	levelMax = 0;
		float[]	waveData = new float[_sampleWindow];
		// Reads the window just behind the write position; at position 100 the start is -29, so
		// the level is 0.
		int		micPosition = Microphone.GetPosition(null)-(_sampleWindow+1); // null means the first microphone
		if (micPosition < 0) return 0;
		_clipRecord.GetData(waveData, micPosition);
		// Getting a peak on the last 128 samples
		for (int i = 0; i < _sampleWindow; ++i) {
			// Squaring ignores the sign: a sample of -0.5 gives 0.25.
			float wavePeak = waveData[i] * waveData[i];
			if (levelMax < wavePeak) {
				levelMax = wavePeak;
			}	
		}
	
		return levelMax;
	}			
	
	void Update()
	{
		// levelMax equals to the highest normalized value power 2, a small number because < 1
		// pass the value to a static var so we can access it from anywhere
		MicLoudness = LevelMax ();
		print(string.Empty + MicLoudness);
	}			
	
	void OnEnable()
	{
		InitMic();
		_isInitialized = true;
	}
	
	void OnDisable()
	{
		StopMicrophone();
	}
	
	void OnDestroy()
	{
		StopMicrophone();
	}
	
	
	/// <summary>
	/// Stops the microphone on focus loss, and restarts it on return only if it was stopped.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			if (!_isInitialized) 
			{
				InitMic();
				_isInitialized=true;
			}; 
		}
		
		if (!focus)
		{
			StopMicrophone();
			_isInitialized=false;
			
		}
	}
	
	private AudioClip _clipRecord = new AudioClip();
	private int _sampleWindow = 128;
	
	//microphone should be active only when the app is in focus
	private bool _isInitialized;
}
