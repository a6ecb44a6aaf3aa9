// Stand-in for the minimap asset's icon component.
using UnityEngine;

public class bl_MiniMapItem : Behaviour
{
	/// <summary>Removes the icon from its object.</summary>
	public void DestroyItem(bool immediate) => Destroy(this);
}
