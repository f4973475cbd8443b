using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The squad's heroes in a sorted row, one HeroView each, spaced along x in heroesScrollContainer,
/// with a camera that scrolls along the row (camera x 0 frames the first hero). Views are cached by
/// hero id and reused when the list is shown again; ClearHeroesCache and DestroyHeroes destroy them.
/// </summary>
public class TeamHeroList : MonoBehaviour
{
	public HeroView heroViewPrefab;
	public Transform heroesScrollContainer;
	public Transform heroesBackgroundScrollContainer;
	public Camera heroesCamera;
	public float heroSpacing = 2f;
	public float scrollTime = 0.45f;

	private Dictionary<int, HeroView> heroesCache = new Dictionary<int, HeroView>();
	private Action<HeroView> onHeroClick;
	private HeroView selectedHero;
	private bool showOnlySelectedHero;
	private SmoothFloat cameraPosition = new SmoothFloat(0f);
	private float cameraSmoothTime;

	/// <summary>
	/// The views on show, in sorted order.
	/// </summary>
	public List<HeroView> HeroViews { get; private set; } = new List<HeroView>();

	/// <summary>
	/// When set, only the last clicked hero stays visible.
	/// </summary>
	public bool ShowOnlySelectedHero
	{
		get { return showOnlySelectedHero; }
		set
		{
			showOnlySelectedHero = value;
			UpdateVisibleHeroes();
		}
	}

	/// <summary>
	/// None uses the saved sort type; any other type is saved as the player's choice.
	/// </summary>
	public void ShowHeroes(List<HeroData> heroes, Action<HeroView> onHeroClick, SortingHeroesTypes sortType)
	{
		if (sortType == SortingHeroesTypes.None)
		{
			sortType = GameSettings.Instance.heroesSortingType;
		}
		else
		{
			GameSettings.Instance.heroesSortingType = sortType;
			GameSettings.Instance.SaveSettings();
		}
		this.onHeroClick = onHeroClick;
		HeroViews.Clear();
		foreach (HeroData hero in Sort(heroes, sortType))
		{
			HeroView view;
			if (!heroesCache.TryGetValue(hero.Id, out view))
			{
				view = Instantiate(heroViewPrefab, heroesScrollContainer);
				heroesCache[hero.Id] = view;
			}
			if (view.Hero != hero)
			{
				view.Init(hero, OnHeroClick);
			}
			view.transform.localPosition = new Vector3(HeroViews.Count * heroSpacing, 0f, 0f);
			HeroViews.Add(view);
		}
		UpdateVisibleHeroes();
	}

	/// <summary>
	/// Stable sorts: heroes that tie keep their squad order. None sorts as Quality.
	/// </summary>
	private static IEnumerable<HeroData> Sort(List<HeroData> heroes, SortingHeroesTypes sortType)
	{
		switch (sortType)
		{
		case SortingHeroesTypes.Faction:
			return heroes.OrderBy(x => x.Faction, StringComparer.Ordinal);
		case SortingHeroesTypes.PowerRating:
			return heroes.OrderByDescending(x => x.PowerRating);
		default:
			return heroes.OrderByDescending(x => x.Quality);
		}
	}

	private void OnHeroClick(HeroView view)
	{
		selectedHero = view;
		if (onHeroClick != null)
		{
			onHeroClick(view);
		}
	}

	private void UpdateVisibleHeroes()
	{
		foreach (HeroView view in heroesCache.Values)
		{
			view.gameObject.SetActive(HeroViews.Contains(view) && (!showOnlySelectedHero || view == selectedHero));
		}
	}

	public void RefreshHeroView(HeroData hero)
	{
		HeroView view;
		if (heroesCache.TryGetValue(hero.Id, out view))
		{
			view.Init(hero, OnHeroClick);
		}
	}

	/// <summary>
	/// Drops the cached views (hero data may have changed under them); the next ShowHeroes builds
	/// new ones.
	/// </summary>
	public void ClearHeroesCache()
	{
		DestroyHeroes(false);
	}

	public void DestroyHeroes(bool immediate)
	{
		foreach (HeroView view in heroesCache.Values)
		{
			if (immediate)
			{
				DestroyImmediate(view.gameObject);
			}
			else
			{
				Destroy(view.gameObject);
			}
		}
		heroesCache.Clear();
		HeroViews.Clear();
		selectedHero = null;
	}

	public void SetCameraPosition(float position)
	{
		cameraPosition = new SmoothFloat(position);
		ApplyCameraPosition();
	}

	public void SmoothCameraPositionTo(float position, float smoothTime)
	{
		cameraPosition.Target = position;
		cameraSmoothTime = smoothTime;
	}

	public void ScrollToFirstHero()
	{
		SmoothCameraPositionTo(0f, scrollTime);
	}

	public void Update()
	{
		if (cameraPosition.Value != cameraPosition.Target)
		{
			cameraPosition.Update(cameraSmoothTime, Time.deltaTime);
			if (Mathf.Abs(cameraPosition.Target - cameraPosition.Value) < 0.001f)
			{
				cameraPosition = new SmoothFloat(cameraPosition.Target);
			}
			ApplyCameraPosition();
		}
	}

	private void ApplyCameraPosition()
	{
		Vector3 position = heroesCamera.transform.localPosition;
		position.x = cameraPosition.Value;
		heroesCamera.transform.localPosition = position;
	}
}
