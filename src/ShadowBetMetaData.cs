/*
 * Plain mutable record pairing a player index with a bet amount; the constructor sets both and the
 * properties read and overwrite them without any checks.
 */
using UnityEngine;

public class ShadowBetMetaData
{
    private int playerIndex;
    private int betAmount;
    public ShadowBetMetaData(int plIndex, int bet)
    {
        playerIndex = plIndex;
        betAmount = bet;
    }

    public int PlayerIndex
    {
        get
        {
            return playerIndex;
        }
        set
        {
            playerIndex = value;
        }
    }

    public int BetAmount
    {
        get
        {
            return betAmount;
        }
        set
        {
            betAmount = value;
        }
    }

}
