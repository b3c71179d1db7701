/// <summary>
/// The back lights scene's parts are dragged onto their outlines just as s7_drag does it.
/// </summary>
public class s9_drag : s7_drag {
}
