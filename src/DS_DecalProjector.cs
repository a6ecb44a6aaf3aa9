/*
 * Concrete decal projector component that adds nothing to the inherited DecalProjectorComponent
 * behaviour.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjector : DecalProjectorComponent
{
}
