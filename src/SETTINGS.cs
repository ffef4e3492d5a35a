/// <summary>
/// Holds one shared float, visible, starting at 1.
/// </summary>
public class SETTINGS {

	static public float visible = 1.0f;
}
