/// <summary>
/// Parallel tables with one entry per level position: reward, checkpoint count, checkpoint spacing,
/// time per checkpoint and starting time. Later positions pay more but bring more checkpoints,
/// wider spacing and less time each. The first has 3 checkpoints 1 apart, 50 each, and starts with
/// 30. Keep all tables the same length.
/// </summary>
[System.Serializable]
public struct Levels{
	public static int[] Rewards							= new int[]  {500,500,500,700,700,1000,1000,1000,1200,1200,1500,1500,1700,1700,1700,2000,2000,2000,2200,2200,2500,2500,2500,2500,2500,2800,2800,3000,3000,3000,3300,3300,3500,3500,3700,3700,4000,4300,4500,5000};
	public static int[] CheckPoints						= new int[] {3,3,3,3,3,3,3,3,3,3,4,4,4,4,4,4,4,4,4,4,5,5,5,5,5,5,5,5,5,5,5,5,5,5,5,6,6,6,6,6};
	public static float[] CheckPointDistance			= new float[]{1,1,1,1,1,1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,2,2,2,2,2,2,2,2,2,2,2,2,2,2,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f};
	public static int[] CheckPointTime					= new int[] {50,45,45,40,40,25,25,25,25,25,23,23,23,23,23,22,22,20,20,20,19,19,19,18,18,18,17,17,17,17,16,16,16,16,16,15,15,15,15,15};
	public static int[] StartTime						= new int[] {30,20,10, 5, 0,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10};
	
	
}
