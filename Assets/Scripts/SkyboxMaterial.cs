/*
 * Sets the assigned material as the scene skybox once, when the component starts.
 */
using UnityEngine;

public class SkyboxMaterial : MonoBehaviour
{
    public Material _SkyBoxMaterial;

    private void Start()
    {
        RenderSettings.skybox = _SkyBoxMaterial;
    }
}
