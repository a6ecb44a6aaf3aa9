// Stand-in for the Edelweiss decal system asset: the component types that the DS_ scripts subclass,
// and the part of Decals and SkinnedDecals that makes the renderer's object and lets a subclass pick its type.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
	public class DecalProjectorComponent : MonoBehaviour { }
	public class SkinnedDecalProjectorComponent : MonoBehaviour { }
	public class DecalProjectorGroup : MonoBehaviour { }
	public class SkinnedDecalProjectorGroup : MonoBehaviour { }
	public class DecalsMeshRenderer : MonoBehaviour { }
	public class SkinnedDecalsMeshRenderer : MonoBehaviour { }

	public class Decals : MonoBehaviour
	{
		protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) => a_GameObject.AddComponent<DecalsMeshRenderer>();
		public DecalsMeshRenderer AddDecalsMeshRenderer() => AddDecalsMeshRendererComponentToGameObject(new GameObject("Decals Mesh Renderer") { transform = { parent = transform } });
	}

	public class SkinnedDecals : MonoBehaviour
	{
		protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) => a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();
		public SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRenderer() => AddSkinnedDecalsMeshRendererComponentToGameObject(new GameObject("Skinned Decals Mesh Renderer") { transform = { parent = transform } });
	}
}
