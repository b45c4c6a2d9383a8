/*
 * Runs the turn loop of a two-piggy rolling game for a mix of human and bot players, where the
 * first to reach 100 wins. Drop throws both piggy bodies and sets waitingForScore. Update then
 * polls both calculateScore components until each has settled, and looks up points and a roll name
 * from that pair of states. A normal roll adds to roundScore, while a pig out wipes it and ends
 * the turn. EndTurn banks or discards the round, and NextPlayer moves the 1-based playerNumberTurn
 * on, starting a bot's drop at once. Input controls stay disabled between a drop and its result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class DropPiggies : MonoBehaviour
{
    /// <summary>
    /// Points indexed by [piggy1 state, piggy2 state], in the order of calculateScore.states, and
    /// -1 marks a pig out. For example, Back on piggy1 (2) and Snouter on piggy2 (4) gives
    /// scoresArr[2,4] = 15.
    /// </summary>
    public static int[,] scoresArr = {
        {1, -1, 5, 5, 10, 15},
        {-1, 1, 5, 5, 10, 15},
        {5, 5, 20, 10, 15, 20},
        {5, 5, 10, 20, 15, 20},
        {10, 10, 15, 15, 40, 25},
        {15, 15, 20, 20, 25, 60}
    };

    /// <summary>
    /// Laid out in the same [piggy1, piggy2] order as scoresArr, so one index pair picks both the
    /// points and the name; [2,4] reads "Razorback + Snouter".
    /// </summary>
    public static string[,] scoresNameArr = {
        {"Sider", "Pig Out", "Razorback", "Trotter", "Snouter", "Leaning Jowler"},
        {"Pig Out", "Sider", "Razorback", "Trotter", "Snouter", "Leaning Jowler"},
        {"Razorback", "Razorback", "Double Razorback", "Razorback/Trotter", "Razorback + Snouter", "Razorback + Leaning Jowler"},
        {"Trotter", "Trotter", "Trotter/Razorback", "Double Trotter", "Trotter + Snouter", "Trotter + Leaning Jowler"},
        {"Snouter", "Snouter", "Snouter + Razorback", "Snouter + Trotter", "Double Snouter", "Snouter + Leaning Jowler"},
        {"Leaning Jowler", "Leaning Jowler", "Leaning Jowler + Razorback", "Leaning Jowler + Trotter", "Leaning Jowler + Snouter", "Double Leaning Jowler"}
    };

    public GameObject piggy1;   //Right guy
    public GameObject piggy2;   //Left guy
    /// <summary>
    /// Polled in Update for the settled state and the scoreTaken flag.
    /// </summary>
    calculateScore piggy1Info;
    calculateScore piggy2Info;
    public bool isBotsTurn;

    /// <summary>
    /// Fixed spawn points 35 units up; every drop moves both piggies back here before adding spin.
    /// </summary>
    Vector3 position1 = new Vector3(-3, 35, 3);
    Vector3 position2 = new Vector3(3, 35, -3);

    bool waitingForScore = false; //Are we waiting for score to be calculated
    /// <summary>
    /// Filled in the scene beforehand. SetUpPlayerList marks the first entries human and the next
    /// ones bots, and hides the rest, so the list must hold at least as many entries as the
    /// manager's total.
    /// </summary>
    public List<Score> players = new List<Score>();

    /// <summary>
    /// 1-based seat of the current player; every lookup into players subtracts one.
    /// </summary>
    [HideInInspector]
    int playerNumberTurn = 1;
    /// <summary>
    /// Named arguments for EndTurn: BAD discards the round and GOOD banks it.
    /// </summary>
    const bool BAD = false;
    const bool GOOD = true;

    [Range(1f, 5f)]
    public float torqueMult = 1f;

    public GameObject DropButton; //Keeps button on screen so it can be controlled
    public GameObject EndTurnButton;
    public GameObject RollName;
    public GameObject TurnText;
    public GameObject LastRollScore;
    public GameObject RollType;
    public GameObject RoundScore;
    AudioSource audio;
    public AudioClip squealNoise;
    private Manager manager;
    private int numOfPlayersTotal;
    /// <summary>
    /// Points gathered in the current turn that are not yet added to the player's score.
    /// </summary>
    private int roundScore;
    /// <summary>
    /// Rises by one each time NextPlayer wraps the turn back to seat 1.
    /// </summary>
    private int roundNumber;

    public Text winnerText;

    void Awake()
    {
        piggy1Info = piggy1.GetComponent<calculateScore>();
        piggy2Info = piggy2.GetComponent<calculateScore>();
        Advertisement.Initialize("YOUR_GAME_ID");
        audio = GetComponent<AudioSource>();
        SetUpPlayerList();
    }

    private void Update()
    {
        if (waitingForScore)
        {
            // Each calculateScore sets its flag only once its piggy has come to rest low enough,
            // so the result is read only after both have landed.
            if (piggy1Info.GetScoreTaken() && piggy2Info.GetScoreTaken())
            {
                int pointsEarned = scoresArr[piggy1Info.GetState(), piggy2Info.GetState()];
                String posName1 = calculateScore.states[piggy1Info.GetState()];
                String posName2 = calculateScore.states[piggy2Info.GetState()];
                String rollName = scoresNameArr[piggy1Info.GetState(), piggy2Info.GetState()];
                RollName.GetComponent<Text>().text = rollName.ToUpper() + "!";
                RollType.GetComponent<Text>().text = posName1 + " AND " + posName2;

                // Pig out: the round total is lost and play passes on.
                if (pointsEarned == -1)
                {
                    RollName.GetComponent<Animator>().SetTrigger("pig_out");
                    LastRollScore.GetComponent<Text>().text = "Last Roll Score: RESET";
                    RoundScore.GetComponent<Text>().text = "Round Score: 0";
                    EndTurn(BAD);
                    // NextPlayer has already started a bot's first drop.
                    if (isBotsTurn) return;
                }
                else
                {
                    roundScore += pointsEarned;
                    RoundScore.GetComponent<Text>().text = "Round Score: " + roundScore;
                    LastRollScore.GetComponent<Text>().text = "Last Roll Score: " + pointsEarned;
                }

                System.GC.Collect();
                // Cleared only after the result is handled, so one landing is not scored twice.
                // The pig-out return above keeps it set, because the next bot's drop has just set
                // it again.
                waitingForScore = false;
                // A win stops the loop here and leaves the inputs disabled.
                if (CheckForWinGame()) return;

                if (isBotsTurn)
                {
                    // Bot rule: it always rolls again at 16 or less. Above that it rolls or banks
                    // with even odds, since Range(0, 2) on ints returns 0 or 1.
                    if (roundScore <= 16)
                    {
                        Drop();
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        Drop();
                    }
                    else
                    {
                        EndTurn(GOOD);
                        // EndTurn has already moved the seat on, so this checks the new player. If
                        // that player is a bot, NextPlayer has already started its drop.
                        if (!players[playerNumberTurn - 1].isBot)
                        {
                            DropButton.GetComponent<Button>().interactable = true;
                            EndTurnButton.GetComponent<Button>().interactable = true;
                            GetComponent<Lean.Touch.LeanFingerSwipe>().enabled = true;
                        }
                    }
                }
                else
                {
                    DropButton.GetComponent<Button>().interactable = true;
                    EndTurnButton.GetComponent<Button>().interactable = true;
                    GetComponent<Lean.Touch.LeanFingerSwipe>().enabled = true;
                }
            }
        }
    }
    //Drops the piggies and sets them to have a random angle
    public void Drop()
    {
        audio.Play();
        // Clearing the flags makes each calculateScore take a fresh resting state for this drop.
        piggy1Info.scoreTaken = false;
        piggy2Info.scoreTaken = false;
        piggy1.GetComponent<Rigidbody>().useGravity = true;
        piggy2.GetComponent<Rigidbody>().useGravity = true;
        // Each component of insideUnitSphere lies within -1..1, so each torque component stays
        // within ±1000 × torqueMult and each starting angle within ±90 degrees.
        Vector3 random1 = UnityEngine.Random.insideUnitSphere * 1000 * torqueMult;
        Vector3 random2 = UnityEngine.Random.insideUnitSphere * 1000 * torqueMult;
        piggy1.transform.position = position1;
        piggy1.transform.rotation = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * 90);
        piggy2.transform.position = position2;
        piggy2.transform.rotation = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * 90);
        piggy1.GetComponent<Rigidbody>().AddRelativeTorque(random1);
        piggy2.GetComponent<Rigidbody>().AddRelativeTorque(random2);
        waitingForScore = true;
        DropButton.GetComponent<Button>().interactable = false;
        EndTurnButton.GetComponent<Button>().interactable = false;
        GetComponent<Lean.Touch.LeanFingerSwipe>().enabled = false;
    }

    /// <summary>
    /// isGood false discards roundScore. isGood true first checks for a win, then banks roundScore
    /// to the current player before passing the turn.
    /// </summary>
    public void EndTurn(bool isGood)
    {
        if (!isGood)
        {
            AudioSource.PlayClipAtPoint(squealNoise, transform.position);
            // NextPlayer may start a bot's drop right away; roundScore is zeroed after it returns.
            NextPlayer();
            roundScore = 0;
        }
        else
        {
            // A win already adds roundScore inside CheckForWinGame, so returning here keeps it
            // from being added twice.
            if (CheckForWinGame()) return;

            players[playerNumberTurn - 1].AddScore(roundScore);
            NextPlayer();
            RoundScore.GetComponent<Text>().text = "Round Score: 0";
            roundScore = 0;
        }
    }

    private void NextPlayer()
    {
        // Steps through seats 1..numOfPlayersTotal and then wraps. With 3 seats, seat 3 goes to
        // seat 1 and roundNumber rises by one.
        if (playerNumberTurn < numOfPlayersTotal)
        {
            playerNumberTurn += 1;
            TurnText.GetComponent<Text>().text = "Player " + playerNumberTurn + "'s turn";
        }
        else
        {
            playerNumberTurn = 1;
            
            if (manager.numberOfPlayers == 1)
            {
                TurnText.GetComponent<Text>().text = "Your turn";
            }
            else
            {
                TurnText.GetComponent<Text>().text = "Player 1's turn";
            }
            roundNumber++;
            // Shows an ad after rounds 3, 6, 9 and so on, unless the AdFree key exists; a
            // completed purchase in IAPManager stores that key.
            if (roundNumber != 0 && roundNumber % 3 == 0 && !PlayerPrefs.HasKey("AdFree"))
            {
                Advertisement.Show();
            }
        }

        // Bots take no input, so their first drop starts as soon as they get the turn.
        if (players[playerNumberTurn - 1].isBot)
        {
            isBotsTurn = true;
            Drop();
        }
        else
        {
            isBotsTurn = false;
        }

    }

    /// <summary>
    /// Counts the unbanked round toward 100. A player on 90 with 12 in the round reaches 102 and
    /// wins, and the round is banked at once.
    /// </summary>
    private bool CheckForWinGame()
    {
        bool hasWon = false;

        //Check if user has won
        if (players[playerNumberTurn - 1].GetScore() + roundScore >= 100)
        {
            winnerText.gameObject.SetActive(true);
            players[playerNumberTurn - 1].AddScore(roundScore);
            RoundScore.GetComponent<Text>().text = "Round Score: 0";
            winnerText.text = players[playerNumberTurn - 1].name + " wins!";
            DropButton.GetComponent<Button>().interactable = false;
            EndTurnButton.GetComponent<Button>().interactable = false;
            // Invoke finds the method by this name string after 1.5 seconds, so the string must
            // match ShowAd.
            Invoke("ShowAd", 1.5f);
            hasWon = true;
        }

        return hasWon;
    }

    public void AddScore()
    {
        // Gives the first seat 20 points directly, outside the turn flow.
        players[0].AddScore(20);
    }

    private void ShowAd()
    {
        if (!PlayerPrefs.HasKey("AdFree"))
        {
            Advertisement.Show("rewardedVideo");
        }
    }

    private void SetUpPlayerList()
    {
        // Reads the player counts from the object tagged GameController, which Manager keeps alive
        // across scene loads.
        manager = GameObject.FindWithTag("GameController").GetComponent<Manager>();

        if (manager.numberOfPlayers == 1)
        {
            TurnText.GetComponent<Text>().text = "Your turn";
        }

        // Humans take the first seats and bots the seats after them.
        numOfPlayersTotal = manager.numberOfComputers + manager.numberOfPlayers;

        for (int i = 0; i < manager.numberOfPlayers; i++)
        {
            players[i].isBot = false;
        }

        for (int i = manager.numberOfPlayers; i < numOfPlayersTotal; i++)
        {
            players[i].isBot = true;
        }

        for (int i = numOfPlayersTotal; i < players.Count; i++)
        {
            players[i].gameObject.SetActive(false);
        }
    }
}
