/*
 * Runs the game scene. Start builds one chair per player in a circle, makes chair 0 the HEAL
 * chair, shuffles the turn order and shows the first player. Each Confirm stores the current
 * player's chosen chair. After the last player it scores the round through DataHolder, reshuffles,
 * gives the chairs new elements and shows the standings panel. The playerTurn field is 1-based.
 * When the game is complete, closing the standings panel goes back to the start scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
    public Text playerNameText;
    public GameObject elementView;
    public GameObject pointView;
    public GameObject platform;
    public GameObject Chair;
    public GameObject standings;
    int playerTurn;
    bool gameComplete;

    // Start is called before the first frame update
    void Start()
    {
        // The chairs are spaced evenly around the platform. With 4 players, angleWidth is 90, so
        // the chairs sit at 90, 180, 270 and 360 degrees.
        float angleWidth = 360f / DataHolder.MaxPlayers;
        DataHolder.chairs = new ColorControl[DataHolder.MaxPlayers];
        for (int i = 0; i < DataHolder.MaxPlayers; i++)
        {
            GameObject boxes = Instantiate(Chair, new Vector3(), Quaternion.Euler(0, i * angleWidth + 90, 0));
            boxes.transform.parent = platform.transform;
            boxes.transform.name = "Chair" + i;
            // The ColorControl sits on the first child of each chair prefab. Passing i == 0 makes
            // only chair 0 the heal chair.
            DataHolder.chairs[i] = boxes.transform.GetChild(0).GetComponent<ColorControl>();
            DataHolder.chairs[i].SetController(this, i, i == 0 );
        }
        // Clicking anywhere on the standings panel closes it.
        standings.AddComponent<Button>().onClick.AddListener( delegate () { RemoveStandings(); } );
        DataHolder.ShufflePlayers();
        playerTurn = 1;
        gameComplete = false;
        SetUpPlayer();

    }

    public void Awake()
    {

    }

    public void BeginScene()
    {
        SceneManager.LoadScene("StartScene");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Confirm()
    {
        if(DataHolder.MaxPlayers <= 0)
        {
            standings.transform.GetChild(0).GetComponent<Text>().text = "Must have players";
            standings.SetActive(true);
            return;
        }
        int chairSelected = -1;
        // If several chairs report as selected, the one with the highest index is used.
        for (int i = 0; i < DataHolder.chairs.Length; i++)
        {
            if (DataHolder.chairs[i].isSelected)
            {
                chairSelected = i;
            }
        }
        if(chairSelected == -1)
        {
            standings.transform.GetChild(0).GetComponent<Text>().text = "Must select a chair";
            standings.SetActive(true);
            return;
        }
        DataHolder.players[playerTurn - 1].choice = chairSelected;
        playerTurn++;
        // After every player has chosen, the round is scored before the shuffle. ScorePlayers
        // reports in the current turn order and relies on each player's choice, which the shuffle
        // keeps.
        if (playerTurn > DataHolder.MaxPlayers)
        {
            playerTurn = 1;
            standings.transform.GetChild(0).GetComponent<Text>().text = DataHolder.ScorePlayers();
            DataHolder.ShufflePlayers();
            // Chair 0 goes back to HEAL, and every other chair gets a random element.
            DataHolder.chairs[0].NewElem(false);
            for (int i = 1; i < DataHolder.chairs.Length; i++)
            {
                DataHolder.chairs[i].NewElem();
            }
            string prints = DataHolder.PrintPoints();
            // PrintPoints starts with a "T" or "F" flag and a newline. Substring(2) removes both
            // for the final screen. Substring(1) keeps the newline, which separates the standings
            // from the round report.
            if (prints.Substring(0, 1).CompareTo("T") == 0)
            {
                standings.transform.GetChild(0).GetComponent<Text>().text = "GAME COMPLETE\n" + prints.Substring(2);
                gameComplete = true;
            }
            else
            {
                standings.transform.GetChild(0).GetComponent<Text>().text += prints.Substring(1);
            }
            
            standings.SetActive(true);
            
        }
        SetUpPlayer();
    }

    /// <summary>
    /// Gets the chairs and panels ready for the player whose turn it is. MakeOpaque() without an
    /// argument also clears every chair's selection, so each player starts with no chair chosen.
    /// </summary>
    void SetUpPlayer()
    {
        if (DataHolder.MaxPlayers <= 0)
        {
            return;
        }
        Color32 playerColor = DataHolder.players[playerTurn - 1].playerColor;
        for (int i = 0; i < DataHolder.chairs.Length; i++)
        {
            DataHolder.chairs[i].MakeOpaque();
        }
        if (DataHolder.players[playerTurn-1].name.Length > 0)
        {
            playerNameText.text = DataHolder.players[playerTurn - 1].name;
        }
        else
        {
            playerNameText.text = "Player without name";
        }
        playerNameText.transform.parent.GetComponent<Image>().color = playerColor;
        int[] vals = DataHolder.players[playerTurn - 1].GetElemValues();
        int[] maxes = DataHolder.players[playerTurn - 1].GetElemMaxs();
        Color32[] cols = DataHolder.players[playerTurn - 1].GetElemColors();
        // Child i of elementView shows element i in Element.list order. This matches the order of
        // the player's Type array.
        for (int i = 0; i < elementView.transform.childCount; i++)
        {
            Transform ele = elementView.transform.GetChild(i);
            ele.GetChild(1).GetComponent<Text>().text = "" + vals[i];
            Slider slid = ele.GetChild(2).GetComponent<Slider>();
            // Shows the level as a percentage of the maximum. For example, level 7 of 10 gives 70.
            // The 100f keeps the division from being done in integers.
            slid.value = (100f * vals[i] / maxes[i]);
            slid.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = cols[i];
        }
        elementView.GetComponent<Image>().color = playerColor;
        pointView.GetComponent<Image>().color = playerColor;
        pointView.transform.GetChild(1).GetComponent<Text>().text = DataHolder.players[playerTurn - 1].points.ToString();
    }

    public void RemoveStandings()
    {
        standings.SetActive(false);
        if (gameComplete)
        {
            BeginScene();
        }
    }
}
