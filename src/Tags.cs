/// <summary>
/// Tags and layers that the scripts compare colliders against.
/// </summary>
public static class Tags
{
    public const string player = "Player";
    // Layer mask, a bit per layer: bullets fly through colliders on user layer 8.
    public const int shootingLayer = 1 << 8;
}
