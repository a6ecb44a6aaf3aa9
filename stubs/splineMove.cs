// Stand-in for the waypoint mover asset (SWS): only enabled is used, to set the enemy car moving.
using UnityEngine;

namespace SWS
{
	public class splineMove : Behaviour { }
}
