using UnityEngine;

/// <summary>
/// A bar filled to progress percent (0 to 100).
/// </summary>
public class GUI3DProgressBar : MonoBehaviour
{
	public float progress;
}
