/*
 * A static, writable factor of 2 that both bike and traffic use to scale stored speeds into
 * movement.
 */
using UnityEngine;

public class Constants {

	public static float MPStoKMH = 2f;
	
}
