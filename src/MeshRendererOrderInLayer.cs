using UnityEngine;

/// <summary>
/// Puts this renderer on the "UI" sorting layer at order 1; that layer must exist.
/// </summary>
public class MeshRendererOrderInLayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var cubeRenderer = GetComponent<Renderer>();

        cubeRenderer.sortingLayerName = "UI";
        cubeRenderer.sortingOrder = 1;
    }
}
