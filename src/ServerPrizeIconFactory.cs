/*
 * Picks the sprite for a server prize. Hero prizes whose avatar id is in the
 * specificHeroesPrizeIcons table get that hero's own sprite. Every other prize, and any hero
 * without an entry, falls back to the sprite for its prize type. The lookup map is filled in
 * Initialize, so specific icons are found only after it has run.
 */
using UnityEngine;
using System.Collections.Generic;


public class ServerPrizeIconFactory : MonoBehaviorSingleton<ServerPrizeIconFactory>
{
	public Sprite IconGold;
	public Sprite IconGems;
	public Sprite IconXP;
	public Sprite IconBoost;
	public Sprite IconResource;
	public Sprite IconHero;
	public Sprite IconEnergy;
	public Sprite IconMultiplayerEnergy;
	public Sprite IconScroll;
	public Sprite IconPvpCurrency;
	public Sprite IconRune;
	public Sprite IconLuckyStone;

	public SpecificHeroesPrizeIcon[] specificHeroesPrizeIcons;
	private Dictionary<string, SpecificHeroesPrizeIcon> specificHeroesPrizesIconMap = new Dictionary<string, SpecificHeroesPrizeIcon>();

	protected override void Initialize()
	{
		for (int i = 0; i < specificHeroesPrizeIcons.Length; i++)
		{
			// A later entry with the same avatarId replaces an earlier one.
			specificHeroesPrizesIconMap[specificHeroesPrizeIcons[i].avatarId] = specificHeroesPrizeIcons[i];	
		}
	}

	public Sprite GetIcon(ServerPrizeData serverPrize)
	{
		switch (serverPrize.PrizeType)
		{
		case ServerPrizeType.Hero:
			{
				ServerHeroPrizeEntry heroPrizeEntry = serverPrize.GetServerHeroPrizeEntry();

				if (heroPrizeEntry != null)
				{
					string heroAvatarId = heroPrizeEntry.AvatarId;

					if (HasSpecificPrizeIcon(heroAvatarId))
					{
						return GetSpecificHeroPrizeIcon(heroAvatarId);
					}
				}
			}
			break;
		default:
			{
			}
			break;
		}

		// For example, a Hero prize with an unmapped or missing avatar id reaches this line and
		// gets IconHero.
		return GetIcon(serverPrize.PrizeType);
	}

	public Sprite GetIcon(ServerPrizeType prizeType)
	{
		switch (prizeType)
		{
		case ServerPrizeType.Gold:
			return IconGold;
		case ServerPrizeType.Gems:
			return IconGems;
		case ServerPrizeType.XP:
			return IconXP;
		case ServerPrizeType.Boost:
			return IconBoost;
		case ServerPrizeType.Resource:
			return IconResource;
		case ServerPrizeType.Hero:
			return IconHero;
		case ServerPrizeType.Energy:
			return IconEnergy;
		case ServerPrizeType.MultiplayerEnergy:
			return IconMultiplayerEnergy;
		case ServerPrizeType.Scroll:
			return IconScroll;
		case ServerPrizeType.PvpCurrency:
			return IconPvpCurrency;
		case ServerPrizeType.Rune:
			return IconRune;
		case ServerPrizeType.LuckyStone:
			return IconLuckyStone;
		// Refill prizes reuse the matching energy sprites; any unlisted type gives null.
		case ServerPrizeType.RefillEnergy:
			return IconEnergy;
		case ServerPrizeType.RefillMultiplayerEnergy:
			return IconMultiplayerEnergy;
		default:
			return null;
		}
	}

	public bool HasSpecificPrizeIcon(string avatarId)
	{
		// Null or empty ids return false, which also keeps them away from ContainsKey, since it
		// throws on null.
		if (string.IsNullOrEmpty(avatarId))
		{
			return false;
		}

		return specificHeroesPrizesIconMap.ContainsKey(avatarId);
	}

	public Sprite GetSpecificHeroPrizeIcon(string avatarId)
	{
		// Unmapped ids return null rather than throwing.
		if (!specificHeroesPrizesIconMap.ContainsKey(avatarId))
		{
			return null;
		}

		return specificHeroesPrizesIconMap[avatarId].sprite;
	}
}
