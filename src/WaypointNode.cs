/// <summary>
/// A node of the waypoint graph; a WaypointLink leads to one.
/// </summary>
public class WaypointNode
{
}
