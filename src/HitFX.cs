/*
 * Drives an additive colour on the materials passed to Initialize, which must be set before a mode
 * runs. StartImpact picks one of two modes. The first is a single flash that fades quadratically
 * over 0.15 seconds and then resets to black. The second is a pulsing loop in a fixed orange tint
 * that either runs forever or counts down whole seconds before a half-second fade-out. Update
 * handles one mode per frame, in priority order flash, loop, fade-out.
 */
using UnityEngine;

public class HitFX : MonoBehaviour
{
	private const float LOOPS_PER_SECOND = 1f;
	private const float LOOP_TIME = 1f;
	private const float LOOP_OUT_TIME = 0.5f;
	
	private float timeCounter;
	private float impactLength = 0.15f;
	private float impactIntensity;
	private Material[] materials;
	private Color impactColor;
	private bool updating;
	private bool looping;
	private bool loopingOut;
	private int loopCount;
	private float loopTimeCounter;
	
	public void Initialize(Material[] materials)
	{
		this.materials = materials;
	}
	
	public void StartImpact(float intensity, Color impactColor, bool loop = false, int loopCount = -1)
	{
		this.impactIntensity = 1;
		this.timeCounter = 0;
		this.loopTimeCounter = 0;
		// Looping always uses the fixed tint. A loopCount of zero or less keeps the loop running
		// until StartImpact is called again.
		this.impactColor = loop ? new Color(1.0f, 0.8f, 0.4f, 1.0f) : impactColor;
		this.updating = !loop;
		this.looping = loop;
		this.loopingOut = false;
		this.loopCount = loopCount;
	}
	
	public void Update()
	{
		if (updating) {
			// For example, at timeCounter 0.075 the flash is halfway through, so t = 0.5 and the
			// intensity is 0.75.
			float t = Mathf.Clamp01(timeCounter / impactLength);
			float i = impactIntensity * (1f - t*t);
			
			if (timeCounter <= impactLength) {

				foreach (Material tempMaterial in materials) {
					tempMaterial.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.ADDITIVE_COLOR, impactColor * i);
				}
				
				timeCounter += Time.deltaTime;
			}
			else
			{
				// Writing black restores the material once the flash ends.
				foreach (Material tempMaterial in materials) {
					tempMaterial.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.ADDITIVE_COLOR, Color.black);
				}
				
				updating = false;
				timeCounter = 0;
			}
		}
		else if (looping) {
			timeCounter += Time.deltaTime;
			
			foreach (Material tempMaterial in materials) {
				// The multiplier swings between 0.35 and 0.85 of the tint, one cycle per second.
				tempMaterial.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.ADDITIVE_COLOR, impactColor * (Mathf.Sin(timeCounter * Mathf.PI * 2 * LOOPS_PER_SECOND) * 0.25f + 0.6f));
			}
			
			if (loopCount > 0) {
				loopTimeCounter += Time.deltaTime;
				if (loopTimeCounter > LOOP_TIME) {
					// Subtracting a second instead of zeroing carries over any leftover time, so
					// the count stays aligned with real seconds.
					loopTimeCounter--;
					loopCount--;
					
					if (loopCount == 0) {
						looping = false;
						loopingOut = true;
						loopTimeCounter = 0;
					}
				}
			}
		}
		else if (loopingOut) {
			loopTimeCounter += Time.deltaTime;
			
			foreach (Material tempMaterial in materials) {
				// Lerp clamps its input, so the frame that passes 0.5 seconds writes black before
				// the fade-out stops.
				tempMaterial.SetColor(MonoBehaviorSingleton<MaterialConstants>.Instance.ADDITIVE_COLOR, impactColor * Mathf.Lerp(0.6f, 0f, loopTimeCounter / LOOP_OUT_TIME));
			}
			
			if (loopTimeCounter > LOOP_OUT_TIME) {
				loopingOut = false;
			}
		}
	}
}
