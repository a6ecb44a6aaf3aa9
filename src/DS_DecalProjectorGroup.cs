/*
 * Concrete projector group that uses the inherited DecalProjectorGroup behaviour unchanged.
 */
using UnityEngine;

public class DS_DecalProjectorGroup : Edelweiss.DecalSystem.DecalProjectorGroup
{
}
