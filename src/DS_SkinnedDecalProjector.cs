/*
 * Concrete skinned decal projector that adds nothing to SkinnedDecalProjectorComponent.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecalProjector : SkinnedDecalProjectorComponent
{
}
