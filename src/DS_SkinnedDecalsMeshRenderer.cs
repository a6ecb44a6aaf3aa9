/*
 * Concrete skinned mesh renderer that uses the inherited SkinnedDecalsMeshRenderer behaviour
 * unchanged.
 */
using UnityEngine;

public class DS_SkinnedDecalsMeshRenderer : Edelweiss.DecalSystem.SkinnedDecalsMeshRenderer
{
}
