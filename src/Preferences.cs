/// <summary>
/// The level being played, starting at 1.
/// </summary>
public class Preferences {

	public static Preferences Instance = new Preferences();
	public int Level = 1;
}
