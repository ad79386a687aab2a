/// <summary>
/// Five-tier upgrade tables. BikeRide indexes them with the saved SpeedIndex, AccelerationIndex and
/// SensetivityIndex, so those values must stay between 0 and 4.
/// </summary>
[System.Serializable]
public struct Upgrades {
	public static int[] Costs							= new int[]{2000,   5000,   7500,  10000,     0};
	public static float[] Speeds						= new float[]{0.4f, 0.5f, 0.6f, 0.65f, 0.7f};
	public static float[] Accelerations					= new float[] {0.1f, 0.2f, 0.3f, 0.4f, 0.5f};
	public static float[] Sensetivities					= new float[] {0.2f, 0.3f, 0.4f, 0.5f, 0.6f}; 
}
