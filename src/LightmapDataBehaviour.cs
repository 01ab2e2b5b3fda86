using UnityEngine;

/// <summary>
/// Marks the object that carries a scene chunk's lightmaps.
/// </summary>
public class LightmapDataBehaviour : MonoBehaviour
{
}
