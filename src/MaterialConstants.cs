/*
 * Caches shader property IDs and shader references once at startup so the rest of the game can set
 * material values by integer ID, and each frame publishes a global time vector that shaders read
 * through the same cached ID. Initialize fills these IDs and is what makes the Update broadcast
 * target the right property. It also maps faction names to awaken edge colors and rebinds the
 * shaders of a renderer's materials by name.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One inspector-editable entry pairing a faction string with its awaken edge color;
/// MaterialConstants holds an array of these.
/// </summary>
[System.Serializable]
public class AwakenEdgeColor
{
	public string faction;
	public Color color;
}

public class MaterialConstants : MonoBehaviorSingleton<MaterialConstants>
{
	public Texture ShinyTexture;
	public Texture AwakenDetailTexture;
	public AwakenEdgeColor[] edges;
	
	/// <summary>
	/// Integer IDs from Shader.PropertyToID, assigned in Initialize and not serialized, so they
	/// hold 0 until Initialize has run.
	/// </summary>
	[System.NonSerialized][HideInInspector] public int INTENSITY;
	[System.NonSerialized][HideInInspector] public int THRESHOLD;
	[System.NonSerialized] public int DIRECTION;
	[System.NonSerialized][HideInInspector] public int SATURATION;
	[System.NonSerialized][HideInInspector] public int ALPHA;
	[System.NonSerialized][HideInInspector] public int DISPLACEMENT_AXIS;
	[System.NonSerialized][HideInInspector] public int PASSTHROUGH_COLOR;
	[System.NonSerialized][HideInInspector] public int TINT_COLOR;
	[System.NonSerialized][HideInInspector] public int SKIN_COLOR;
	[System.NonSerialized][HideInInspector] public int ADDITIVE_COLOR;
	[System.NonSerialized][HideInInspector] public int COLOR;
	[System.NonSerialized][HideInInspector] public int MORPH;
	[System.NonSerialized][HideInInspector] public int INCANDESCENT_COLOR;
	[System.NonSerialized][HideInInspector] public int FACTION_COLOR;
	[System.NonSerialized][HideInInspector] public int SPHERE_MAP;
	[System.NonSerialized][HideInInspector] public int DETAIL_TEX;
	[System.NonSerialized][HideInInspector] public int SHINY_TEX;
	[System.NonSerialized][HideInInspector] public Shader HeroGrayShader;
	[System.NonSerialized][HideInInspector] public Shader HeroShader;
	[System.NonSerialized][HideInInspector] public Shader HeroShaderAwaken;
	[System.NonSerialized][HideInInspector] public Shader HeroJellyShader;
	[System.NonSerialized][HideInInspector] public Shader HeroDummyShader;
	[System.NonSerialized][HideInInspector] public Shader HeroShinyShader;
	[System.NonSerialized][HideInInspector] public Shader HeroShinyShaderAwaken;
	[System.NonSerialized][HideInInspector] int BOUNDED_TIME;
	[System.NonSerialized][HideInInspector] public int SATURATION_THRESHOLD;
	/// <summary>
	/// Four time channels advancing at 1/20, 1, 2 and 3 times real time, each wrapped to the 0 to
	/// 600 range.
	/// </summary>
	private Vector4 boundedTime = new Vector4();
	private float unboundedTime = 3600f*1000f;

	
	public static float UI_TRANSITION_THRESHOLD_MIN = -1f;

	/// <summary>
	/// Uses unscaled time, so the channels keep moving while Time.timeScale is 0. At 3x, w reaches
	/// 600 after 200 real seconds; x at 1/20 takes 12000 seconds.
	/// </summary>
	public void Update()
	{
		float maxTime = 600f;
		boundedTime.x += Time.unscaledDeltaTime/20f;
		boundedTime.y += Time.unscaledDeltaTime;
		boundedTime.z += Time.unscaledDeltaTime*2f;
		boundedTime.w += Time.unscaledDeltaTime*3f;

		// Mathf.Repeat wraps instead of clamping, so for example 601 becomes 1 and the value
		// restarts rather than sticking at the top.
		boundedTime.x = Mathf.Repeat(boundedTime.x, maxTime);
		boundedTime.y = Mathf.Repeat(boundedTime.y, maxTime);
		boundedTime.z = Mathf.Repeat(boundedTime.z, maxTime);
		boundedTime.w = Mathf.Repeat(boundedTime.w, maxTime);

		unboundedTime += Time.unscaledDeltaTime;
		
		Shader.SetGlobalVector(BOUNDED_TIME, boundedTime);
	}


	/// <summary>
	/// Shader.Find returns null for any shader name it cannot locate, leaving the matching field
	/// null.
	/// </summary>
	protected override void Initialize()
	{
		COLOR				= Shader.PropertyToID("_Color");
		ALPHA				= Shader.PropertyToID("_Alpha");
		TINT_COLOR			= Shader.PropertyToID("_TintColor");
		SKIN_COLOR			= Shader.PropertyToID("_SkinColor");
		ADDITIVE_COLOR		= Shader.PropertyToID("_AdditiveColor");
		PASSTHROUGH_COLOR	= Shader.PropertyToID("_PassthroughColor");
		DISPLACEMENT_AXIS	= Shader.PropertyToID("_DisplacementAxis");
		INTENSITY			= Shader.PropertyToID("_Intensity");
		THRESHOLD			= Shader.PropertyToID("_Threshold");
		DIRECTION			= Shader.PropertyToID("_Direction");
		SATURATION			= Shader.PropertyToID("_Saturation");
	    INCANDESCENT_COLOR	= Shader.PropertyToID("_IncandescentColor");
		FACTION_COLOR		= Shader.PropertyToID("_FactionColor");
		MORPH				= Shader.PropertyToID("_Morph");
		SPHERE_MAP			= Shader.PropertyToID("_SphereMap");
		SHINY_TEX			= Shader.PropertyToID("_ShinyTex");
		DETAIL_TEX			= Shader.PropertyToID("_DetailTex");
		SATURATION_THRESHOLD = Shader.PropertyToID("_SaturationThreshold");
		BOUNDED_TIME 		= Shader.PropertyToID("_Bounded_Time");
		
		HeroGrayShader		= Shader.Find("Unlit/Texture");
		HeroShader			= Shader.Find("Plunderous/Character");
		HeroShaderAwaken	= Shader.Find("Plunderous/CharacterAwaken");
		HeroJellyShader		= Shader.Find("Plunderous/CharacterJelly");
		HeroShinyShader		= Shader.Find("Plunderous/CharacterShiny");
		HeroShinyShaderAwaken= Shader.Find("Plunderous/CharacterShinyAwaken");
		HeroDummyShader		= Shader.Find("Plunderous/CharacterDummy");
	}
	
	/// <summary>
	/// Linear search where the first entry with an equal faction wins; returns Color.black when no
	/// entry matches.
	/// </summary>
	public Color GetAwakenEdgeColorForFaction(string faction)
	{
		for(int i = 0 ; i < edges.Length ; i++)
		{
			if (edges[i].faction == faction)
				return edges[i].color;
		}

		return Color.black;
	}

	/// <summary>
	/// In the editor this does nothing unless asset bundles are in use there.
	/// </summary>
	public void RefreshRendererMaterial(Renderer r)
	{
        if (Application.isEditor && !AssetBundlesManager.Instance.useAssetBundlesInEditor)
        {
            return;
        }

		// sharedMaterials are the shared material assets, so changing a shader here affects every
		// renderer using the same material.
		Material[] mats = r.sharedMaterials;
		if (mats != null)
		{
			for(int i = 0 ; i < mats.Length ; i++)
			{
				// Null slots and materials without a shader are skipped.
				if (mats[i] == null || mats[i].shader == null) { continue; }
				string shaderName = mats[i].shader.name;
				// Looks the shader up again by its own name and assigns the result only when one
				// is found; otherwise the material keeps its current shader.
				Shader shader = Shader.Find(shaderName);
				if (shader != null)
				{
					mats[i].shader = shader;
				}
			}
		}
	}

}
