/*
 * Sends each rendered camera frame through the Hidden/BWDiffuse shader with intensity as its
 * _bwBlend value. At exactly zero intensity, the frame is copied through unchanged.
 */
using UnityEngine;



[ExecuteInEditMode()]
public class BWEffect : MonoBehaviour
{
	public float intensity;
	private Material material;



    void Awake()
    {
		material = new Material(Shader.Find("Hidden/BWDiffuse"));
	}



    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {	
		if (intensity == 0.00f)
        {
    		Graphics.Blit(source, destination);
    		return;
		}

        material.SetFloat("_bwBlend", intensity);
        Graphics.Blit (source, destination, material);
	}
}
