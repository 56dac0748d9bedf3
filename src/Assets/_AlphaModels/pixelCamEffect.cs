using UnityEngine;

[ExecuteInEditMode]
public class pixelCamEffect : MonoBehaviour
{
	public Material effectMaterial;
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Every frame this camera renders goes through effectMaterial, in edit mode too.
	/// </summary>
	void OnRenderImage(RenderTexture src, RenderTexture dst){
		Graphics.Blit(src, dst, effectMaterial);
	}
}
