public class gameplay
{
	// The vehicle the player chose on the vehicle screen: an index into GameManager.player.
	public static int count;
}
