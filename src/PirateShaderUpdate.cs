/*
 * Pushes this component's colors into the target renderer's material every frame. The diffuse,
 * specular and rim colors go into the RGB of the first three columns of a "_ColorMatrix" matrix,
 * and the skin color goes in doubled as "_SkinColor".
 */
using UnityEngine;

public class PirateShaderUpdate : MonoBehaviour {
	public Color skinColor;
	public Color diffuseColor;
	public Color specularColor;
	public Color rimColor;
	public Renderer targetRenderer;
	private Matrix4x4 matrix;

	// Use this for initialization
	public void Start() {
	  matrix = new Matrix4x4();
	}

	// Update is called once per frame
	public void Update() {
		if(targetRenderer){
			// Reading .material gives this renderer its own material instance, so these values
			// change only this renderer.
			Material mat = targetRenderer.material;
			
	        matrix.SetColumn(0,new Vector4(diffuseColor.r,diffuseColor.g,diffuseColor.b,0));
	        matrix.SetColumn(1,new Vector4(specularColor.r,specularColor.g,specularColor.b, 0));
	        matrix.SetColumn(2,new Vector4(rimColor.r,rimColor.g,rimColor.b, 0));

	        mat.SetMatrix("_ColorMatrix",matrix);
			mat.SetColor("_SkinColor",skinColor*2);
		}
	}
}
