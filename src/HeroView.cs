using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero of the team list; a click on it is handed to the list's click callback.
/// </summary>
public class HeroView : MonoBehaviour
{
	public Button button;

	private Action<HeroView> onClick;

	public HeroData Hero { get; private set; }

	public void Awake()
	{
		button.onClick.AddListener(OnButtonClick);
	}

	public void Init(HeroData hero, Action<HeroView> onClick)
	{
		Hero = hero;
		this.onClick = onClick;
	}

	private void OnButtonClick()
	{
		if (onClick != null)
		{
			onClick(this);
		}
	}
}
