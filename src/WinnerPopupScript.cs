/*
 * Fills the end-of-game score table each time the popup is enabled. It copies the four player
 * names, writes each round score from Parameters and adds the static bonus to get each total. It
 * then ranks the players by total and writes the ranks. The bonus, victory and rank values are
 * static, so they outlive any popup instance until resetParameters clears them, and the ranks
 * remain readable there after the table is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinnerPopupScript : MonoBehaviour
{

    public TextMesh player1Name;
    public TextMesh player2Name;
    public TextMesh player3Name;
    public TextMesh player4Name;

    /// <summary>
    /// Each list's length sets how many rounds are shown and summed, so the matching
    /// Parameters.playerRoundScores array needs at least that many entries.
    /// </summary>
    public List<TextMesh> player1RoundScores;
    public List<TextMesh> player2RoundScores;
    public List<TextMesh> player3RoundScores;
    public List<TextMesh> player4RoundScores;

    public TextMesh player1BonusPoint;
    public TextMesh player2BonusPoint;
    public TextMesh player3BonusPoint;
    public TextMesh player4BonusPoint;

    public TextMesh player1NetRank;
    public TextMesh player2NetRank;
    public TextMesh player3NetRank;
    public TextMesh player4NetRank;

    public TextMesh Player1TotalPointText;
    public TextMesh Player2TotalPointText;
    public TextMesh Player3TotalPointText;
    public TextMesh Player4TotalPointText;

    public playnowscript gameScript;
    public bool initialized = false;

    /// <summary>
    /// Per-player bonus added to the total after the round scores and shown in its own column.
    /// </summary>
    public static int player1Bonus = 0;
    public static int player2Bonus = 0;
    public static int player3Bonus = 0;
    public static int player4Bonus = 0;

    public static int player1Victory = 0;
    public static int player2Victory = 0;
    public static int player3Victory = 0;
    public static int player4Victory = 0;

    public static int NetRank1 = 0;
    public static int NetRank2 = 0;
    public static int NetRank3 = 0;
    public static int NetRank4 = 0;

    /// <summary>
    /// Not changed by resetParameters.
    /// </summary>
    public static int lastSetSlider = -1;

    // Use this for initialization
    void Awake()
    {
        // OnEnable fills the table only after this flag has been set.
        initialized = true;
    }
    void Start()
    {

    }

    /// <summary>
    /// Zeroes the bonus, rank and victory values for all four players; lastSetSlider keeps its
    /// value.
    /// </summary>
    public static void resetParameters()
    {
        player1Bonus = 0;
        player2Bonus = 0;
        player3Bonus = 0;
        player4Bonus = 0;
        NetRank1 = 0;
        NetRank2 = 0;
        NetRank3 = 0;
        NetRank4 = 0;
        player1Victory = 0;
        player2Victory = 0;
        player3Victory = 0;
        player4Victory = 0;
    }

    void OnEnable()
    {
        if (initialized)
        {
            player1Name.text = gameScript.player1Script.playername.text;
            player2Name.text = gameScript.player2Script.playername.text;
            player3Name.text = gameScript.player3Script.playername.text;
            player4Name.text = gameScript.player4Script.playername.text;

            int[] totalPoints = new int[4];

            for (int i = 0; i < 4; i++)
            {
                totalPoints[i] = 0;
            }

            for (int i = 0; i < player1RoundScores.Count; i++)
            {
                player1RoundScores[i].text = Parameters.playerRoundScores1[i].ToString();
                totalPoints[0] += Parameters.playerRoundScores1[i];
            }
            totalPoints[0] += player1Bonus;
            for (int i = 0; i < player2RoundScores.Count; i++)
            {
                player2RoundScores[i].text = Parameters.playerRoundScores2[i].ToString();
                totalPoints[1] += Parameters.playerRoundScores2[i];
            }
            totalPoints[1] += player2Bonus;
            for (int i = 0; i < player3RoundScores.Count; i++)
            {
                player3RoundScores[i].text = Parameters.playerRoundScores3[i].ToString();
                totalPoints[2] += Parameters.playerRoundScores3[i];
            }
            totalPoints[2] += player3Bonus;
            for (int i = 0; i < player4RoundScores.Count; i++)
            {
                player4RoundScores[i].text = Parameters.playerRoundScores4[i].ToString();
                totalPoints[3] += Parameters.playerRoundScores4[i];
            }
            totalPoints[3] += player4Bonus;

            Player1TotalPointText.text = totalPoints[0].ToString();
            Player2TotalPointText.text = totalPoints[1].ToString();
            Player3TotalPointText.text = totalPoints[2].ToString();
            Player4TotalPointText.text = totalPoints[3].ToString();

            player1BonusPoint.text = player1Bonus.ToString();
            player2BonusPoint.text = player2Bonus.ToString();
            player3BonusPoint.text = player3Bonus.ToString();
            player4BonusPoint.text = player4Bonus.ToString();

            // Pairs each seat index with its total, so after sorting each rank can be mapped back
            // to the right player.
            playerMap[] playerList = new playerMap[4];
            playerList[0] = new playerMap(0, totalPoints[0]);
            playerList[1] = new playerMap(1, totalPoints[1]);
            playerList[2] = new playerMap(2, totalPoints[2]);
            playerList[3] = new playerMap(3, totalPoints[3]);

            // Keyed by position 0 to 3, the dictionary serves as a reorderable array for the sort
            // below.
            Dictionary<int, playerMap> sortedPlayerList = new Dictionary<int, playerMap>();
            for (int i = 0; i < 4; i++)
            {
                sortedPlayerList.Add(i, playerList[i]);
            }

            playerMap temp = null;
            // Exchange sort into descending order of total. Because the test is strict, two equal
            // totals are never swapped with each other, and tied players still get distinct
            // consecutive ranks. For example, totals 10, 30, 20 and 30 for players 1 to 4 end in
            // the order player 2, player 4, player 3, player 1, giving ranks 1 to 4.
            for (int i = 0; i < 4; i++)
            {
                for (int j = i + 1; j < 4; j++)
                {
                    if (sortedPlayerList[i].totalScore < sortedPlayerList[j].totalScore)
                    {
                        temp = sortedPlayerList[i];
                        sortedPlayerList[i] = sortedPlayerList[j];
                        sortedPlayerList[j] = temp;
                    }
                }
            }

            for (int i = 0; i < 4; i++)
            {
                // NetRankN is player N's rank: its position in the sorted list plus one.
                switch (sortedPlayerList[i].index)
                {
                    case 0:
                        NetRank1 = i + 1;
                        break;
                    case 1:
                        NetRank2 = i + 1;
                        break;
                    case 2:
                        NetRank3 = i + 1;
                        break;
                    case 3:
                        NetRank4 = i + 1;
                        break;
                }
            }
            player1NetRank.text = NetRank1.ToString();
            player2NetRank.text = NetRank2.ToString();
            player3NetRank.text = NetRank3.ToString();
            player4NetRank.text = NetRank4.ToString();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Holds a seat index from 0 to 3 together with that seat's total score.
    /// </summary>
    private class playerMap
    {
        public int index;
        public int totalScore;

        public playerMap(int Argindex, int Argscore)
        {
            index = Argindex;
            totalScore = Argscore;
        }
    }
}
