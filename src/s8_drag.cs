/// <summary>
/// The engine scene's parts are dragged onto their outlines just as s7_drag does it; its
/// place_sprites destroys GetComponent(typeof(s7_drag)), which finds this one too.
/// </summary>
public class s8_drag : s7_drag {
}
