/// <summary>
/// The game's shared state. One instance for the whole game, so that the colour picked in the
/// paint scene is still there after the later level loads.
/// </summary>
public class GameManager {

	public static readonly GameManager Instance = new GameManager();

	// The pan's steps in the iron and structure scenes: panCheck1 allows a pick, panCheck2 a drop.
	public bool panCheck1, panCheck2;
	// The drill spots in the fixing scene and the glue spots in the doors scene.
	public bool rect1, rect2;
	// Set in the paint scene (1..4), read by the scenes after it to pick the car's sprite.
	public int carColor;
}
