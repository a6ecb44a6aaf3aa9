/*
 * Concrete mesh renderer that uses the inherited DecalsMeshRenderer behaviour unchanged.
 */
using UnityEngine;

public class DS_DecalsMeshRenderer : Edelweiss.DecalSystem.DecalsMeshRenderer
{
}
