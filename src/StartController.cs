/*
 * Runs the start scene. Start builds one Player per child panel of PlayerPanel, taking each
 * player's colour from that panel's "Color" image. It also connects the name fields and the
 * player-count slider to DataHolder. SliderMove keeps DataHolder.MaxPlayers and the visible panels
 * in step with the slider. The other methods switch scenes and show or hide the rules panel.
 */
using System.Collections.Generic;//needed for any data structure
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartController : MonoBehaviour
{
    public GameObject PlayerPanel;
    int maxPlayers = 6;
    public Slider slider;
    public Text numPlayersText;
    GameObject[] PPanels; //panel that holds palyer info
    InputField[] nameFields;//Input fields
    public GameObject RulesPanel;
    // Start is called before the first frame update
    void Start()
    {
        // The number of panels replaces the initial value of 6.
        maxPlayers = PlayerPanel.transform.childCount;
        // This assignment must come before the first SliderMove call, because the MaxPlayers
        // setter reads the player array's length. The setter fills the array with placeholder
        // players, which the loop below then replaces.
        DataHolder.players = new Player[maxPlayers];
        PPanels = new GameObject[maxPlayers];
        nameFields = new InputField[maxPlayers];
        for (int i = 0; i < PlayerPanel.transform.childCount; i++)
        {
            Transform t = PlayerPanel.transform.GetChild(i);
            DataHolder.players[i] = new Player("Player " + (i + 1), i);
            PPanels[i] = t.gameObject; //storing each player in our PPanels array
            for (int j = 0; j < t.childCount; j++)
            {
                GameObject g = t.GetChild(j).gameObject;
                if (g.name.CompareTo("InputField") == 0)
                {
                    // A C# for-loop variable is shared by every closure made in the loop, so each
                    // listener captures its own copy in f instead.
                    int f = i;
                    nameFields[i] = g.GetComponent<InputField>();
                    nameFields[i].onValueChanged.AddListener(delegate (string a) { NewPlayerName(f, nameFields[f].text); });
                }
                else if (g.name.CompareTo("Color") == 0)
                {
                    DataHolder.players[i].playerColor = g.GetComponent<Image>().color;
                }
            }
        }
        // Called once at start so the count and the panels match the slider before the player
        // moves it.
        SliderMove(slider.value);
        slider.onValueChanged.AddListener(delegate (float f) { SliderMove(slider.value); });
    }

    public void SliderMove(float value)
    {
        numPlayersText.text = value.ToString();
        // The cast drops the fractional part of the slider value.
        DataHolder.MaxPlayers = (int) value;
        for (int i = 0; i < maxPlayers; i++)
        {
            PPanels[i].SetActive(i < value); //show panel based on value of slider
        }
    }

    public void NewPlayerName(int position, string value)
    {
        DataHolder.ModifyName(position, value);
    }

    public void NewScene()
    {
        SceneManager.LoadScene("MainScene");
    }

    public void ShowRules()
    {
        // The numbers in the rules text are written out by hand and match Player's constants and
        // DataHolder's points goal. Changing those values does not change this text.
        RulesPanel.transform.GetChild(0).GetComponent<Text>().text = "Magical Chairs is a game loosely based on musical chairs." +
            " Players take turns choosing which chair to sit on.\n\n" +
            "One green chair will be present which any and all players can choose to heal on the same round." +
            " The other chairs will have different elements which will interact with players' level for that element.\n\n" +
            "If only one player chooses a non-healing chair, they get points for their level for that element.\n\n" +
            "If two or more players choose the same non-healing chair, only the player with the untied highest level for that element get those points.\n\n" +
            "After those points are awarded, all players incur a usage cost on the level for that element and a new round begins.\n\n" +
            "Game ends once one player crosses the threshold.\n\n" +
            "{Player element max level: " + 10 + ", Usage cost: " + 2 + ", Heal amount: " + 3 + ", Game played to: " + 100 + " points}"; 
        RulesPanel.transform.GetChild(0).GetComponent<Text>().color = Color.black;
        RulesPanel.transform.GetChild(0).GetComponent<Text>().font = Font.CreateDynamicFontFromOSFont("Arial", 15);
        RulesPanel.SetActive(true);
    }

    public void RemoveRules()
    {
        RulesPanel.SetActive(false);
    }



}
