/*
 * Holds the setup for one battle of three kinds (a single-player entry, a multiplayer opponent or
 * a dungeon stage) and answers its energy cost and server prize list. Each typed constructor fills
 * one source field and sets the matching battleType. Both query methods switch on battleType and
 * read only that field, so the field and the type must agree.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class BattleConfigurationParameters : GUI3DScreenParameters
{
    public SinglePlayerEntry singlePlayer;

    public FindOpponentResultData multiplayerOpponent;

    public DungeonStageData dungeonStage;

    public BattleConfigurationBattleType battleType;

    /// <summary>
    /// Leaves every source field null and battleType at its enum default, so a caller using this
    /// constructor must set the fields itself before querying.
    /// </summary>
    public BattleConfigurationParameters()
    {
    }

    public BattleConfigurationParameters(SinglePlayerEntry singlePlayer)
    {
        this.singlePlayer = singlePlayer;
        battleType = BattleConfigurationBattleType.SinglePlayer;
    }

    public BattleConfigurationParameters(FindOpponentResultData multiplayerOpponent)
    {
        this.multiplayerOpponent = multiplayerOpponent;
        battleType = BattleConfigurationBattleType.Multiplayer;
    }


    public BattleConfigurationParameters(DungeonStageData dungeonStage)
    {
        this.dungeonStage = dungeonStage;
        battleType = BattleConfigurationBattleType.Dungeon;
    }

    /// <summary>
    /// Cost comes from the active source: the single-player entry's EnergyCost, a fixed 1 for any
    /// multiplayer opponent, or the dungeon stage's EnergyRequirement; any other battle type costs
    /// 0.
    /// </summary>
    public int GetEnergyCost()
    {
        switch (battleType)
        {
            case BattleConfigurationBattleType.SinglePlayer:
                return singlePlayer.EnergyCost;
            case BattleConfigurationBattleType.Multiplayer:
                return 1;
            case BattleConfigurationBattleType.Dungeon:
                return dungeonStage.EnergyRequirement;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Every branch assigns an array, so the result is never null; it may be empty.
    /// </summary>
    public ServerPrizeData[] GetServerPrizes()
    {
        ServerPrizeData[] result = null;

        switch (battleType)
        {
            case BattleConfigurationBattleType.SinglePlayer:
                // The bag's drops are copied into a List so ConvertAll can map each to its
                // ServerPrize in the same order.
                result = new List<DropEntry>(MasterList<DropsMasterList, DropEntry>.Instance.GetEntriesByBagId(singlePlayer.DropBagId)).ConvertAll((DropEntry x) => x.ServerPrize).ToArray();
                break;
            case BattleConfigurationBattleType.Multiplayer:
                // The reward depends on the opponent's level; for example, a level whose
                // PvpCurrencyOnDefeat is 25 yields one PvpCurrency prize with amount, min and max
                // all 25, while 0 or less yields an empty array.
                int pvpCurrencyOnDefeat = MasterList<PlayerLevelMasterList, PlayerLevelEntry>.Instance.GetEntryByLevel(multiplayerOpponent.level).PvpCurrencyOnDefeat;
                if (pvpCurrencyOnDefeat > 0)
                {
                    result = new ServerPrizeData[1];
                    result[0] = new ServerPrizeData();
                    result[0].PrizeType = ServerPrizeType.PvpCurrency;
                    result[0].PrizeAmount = result[0].PrizeMinAmount = result[0].PrizeMaxAmount = pvpCurrencyOnDefeat;
                }
                else
                {
                    result = new ServerPrizeData[0];
                }
                break;
            case BattleConfigurationBattleType.Dungeon:
                List<ServerPrizeData> list = new List<ServerPrizeData>();
                // Flattens every prize of every prize set, in order, into one array, so callers
                // see no set grouping.
                foreach (DungeonStagePrizeSetData prizeSet in dungeonStage.PrizeSets)
                {
                    foreach (DungeonStagePrizeData prize in prizeSet.Prizes)
                    {
                        list.Add(prize.Prize);
                    }
                }
                result = list.ToArray();
                break;
            default:
                result = new ServerPrizeData[0];
                break;
        }

        return result;
    }

}
