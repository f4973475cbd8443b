using UnityEngine;

/// <summary>
/// Small hero card, such as the hero shown beside a friend's name.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class HeroGUI : MonoBehaviour
{
	public HeroData Hero { get; private set; }

	public RuneData[] Runes { get; private set; }

	public void Init(HeroData hero, RuneData[] runes)
	{
		Hero = hero;
		Runes = runes;
	}
}
