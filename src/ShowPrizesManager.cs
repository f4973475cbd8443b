using System.Collections.Generic;



/// <summary>
/// Shows prizes one screen at a time, each opened behind RewardScreen. When the last screen is
/// closed, the completion callback runs once.
/// </summary>
public class ShowPrizesManager : MonoBehaviorSingleton<ShowPrizesManager> 
{
	public bool IsShowPrizesInProgress {
		get {
			return showPrizesInProgress;
		}
	}

	private int showingPrizeIndex;
	private System.Action onShowPrizesComplete;
	private bool showPrizesInProgress;
	private List<PrizeData> prizesToShow = new List<PrizeData>();

	protected override void Initialize() {
		base.Initialize();

	}

	public void ShowPrizes(List<PrizeData> prizes, System.Action onShowPrizesComplete)
	{
		// For a null or empty list, the callback runs at once and the in-progress flag is never
		// set.
		if (prizes == null ||prizes.Count == 0)
		{
			if (onShowPrizesComplete != null)
			{
				onShowPrizesComplete();
			}

			return;
		}

		this.onShowPrizesComplete = onShowPrizesComplete;
		showPrizesInProgress = true;

		prizesToShow.Clear();
		showingPrizeIndex = 0;

		// Apply mirada callejera - divide rune prizes and hero prizes to show separately

		for (int i = 0; i < prizes.Count; i++)
		{
			PrizeData prize = prizes[i];

			// Rune and hero prizes are split into one entry per rune or hero, each with Amount 1.
			// A prize holding three heroes becomes three screens. Other types are shown whole.
			if (prize.PrizeType == PrizeType.Rune)
			{
				foreach (RuneData runeData in prize.RunePrizes)
				{
					PrizeData newPrize = new PrizeData();
					newPrize.Amount = 1;
					newPrize.PrizeId = prize.PrizeId;
					newPrize.PrizeType = prize.PrizeType;
					newPrize.RunePrizes = new RuneData[1];
					newPrize.RunePrizes[0] = runeData;

					prizesToShow.Add(newPrize);
				}
			}
			else if (prize.PrizeType == PrizeType.Hero)
			{
				foreach (HeroPrizeData hero in prize.HeroPrizes)
				{
					PrizeData newPrize = new PrizeData();
					newPrize.Amount = 1;
					newPrize.PrizeId = prize.PrizeId;
					newPrize.PrizeType = prize.PrizeType;
					newPrize.HeroPrizes = new HeroPrizeData[1];
					newPrize.HeroPrizes[0] = hero;
					prizesToShow.Add(newPrize);
				}
			}
			else
			{
				prizesToShow.Add(prize);
			}
		}

		ShowNextPrize();
	}

	private void ShowNextPrize()
	{
		// Ocultamos el rewards screen
		RewardScreen.Hide();

		// This branch ends the sequence. The callback field is cleared before the call, so a
		// ShowPrizes started from inside it keeps its own callback.
		if (showingPrizeIndex >= prizesToShow.Count)
		{
			showPrizesInProgress = false;

			if (onShowPrizesComplete != null)
			{
				System.Action onShowPrizesCompleteCopy = onShowPrizesComplete;
				onShowPrizesComplete = null;
				onShowPrizesCompleteCopy();
			}

			return;
		}

		PrizeData prize = prizesToShow[showingPrizeIndex];
		// The index moves on before the screen opens. Closing a screen calls ShowNextPrize, which
		// shows the following entry.
		showingPrizeIndex++;

		RewardScreen.Show(() => {
			ShowPrize(prize);
		}, true);
	}

	private void ShowPrize(PrizeData prizeToShow)
	{
		GenericDataScreenParameters parameters = new GenericDataScreenParameters();
		parameters.mode = GenericDataScreenMode.Default;
		parameters.prize = prizeToShow;

		parameters.onCloseCallback = () => {
			ShowNextPrize();
		};

		// Switch the type
		switch ( prizeToShow.PrizeType )
		{
		case PrizeType.Rune:
			parameters.rune = prizeToShow.RunePrizes[0];
		
			GenericRuneDataScreen.Show(parameters);
			break;

		case PrizeType.Hero:

			// This hero is built only to display the prize, from the prize's fields.
			HeroData tempHero = new HeroData(-1);
			HeroPrizeData heroData = prizeToShow.HeroPrizes[0];

			tempHero.SetAvatarId(heroData.AvatarId);
			tempHero.SetLevel(heroData.Level);
			tempHero.SetQuality(heroData.Quality);
			tempHero.SetShiny(heroData.Shiny);
			tempHero.SetPersonality(heroData.Personality);

			parameters.hero = tempHero;
			
			GenericHeroDataScreen.Show(parameters);
			break;

		default:
			// DEFAULT, this will load all other types
			parameters.prize = prizeToShow;
			GenericPrizeDataScreen.Show(parameters);
			break;
		}
	}


	public void HideRewardsScreen()
	{
		RewardScreen.Hide();
	}

	void Update()
	{
		// Note: It's rare but GameServer can end in an error state and we need to check for that while waiting for show prizes to complete re: issue #5262
		// Once showPrizesInProgress is false we go back to the normal game flow and this error will be handled back the normal way.
		if (showPrizesInProgress && MonoBehaviorSingleton<GameServer>.Instance.Error)
		{			
			showPrizesInProgress = false;
		}
    }
}
