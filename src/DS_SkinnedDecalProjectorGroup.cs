/*
 * Concrete skinned projector group that uses the inherited SkinnedDecalProjectorGroup behaviour
 * unchanged.
 */
using UnityEngine;

public class DS_SkinnedDecalProjectorGroup : Edelweiss.DecalSystem.SkinnedDecalProjectorGroup
{
}
