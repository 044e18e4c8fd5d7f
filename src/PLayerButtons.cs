/*
 * Switches a level from its intro camera to player control. ToggleCamtoPlayer can be triggered
 * through the static instance, the X key via ControlFreak2 input, or a button. It turns on
 * gameplay, sound, pause, map, enemies and the player marker, hides the intro camera and
 * instruction, swaps the camera button for the look pad, selects the third-person objects and
 * plays the start sound. ChangePerson switches to the first-person set.
 */
using UnityEngine;
using UnityEngine.UI;
public class PLayerButtons : MonoBehaviour
{
    public static PLayerButtons instance;
    public GameObject Toggle_Button1st, Cam, Player, LookPad, SoundObject, Gameplay, Pause, Instruction, map, enemyObj, PlayerPoint;
    public GameObject[] Player_Third;
    public GameObject[] Player_First;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.X))
        {
            ToggleCamtoPlayer();
        }
    }
    /// <summary>
    /// With set true the third-person objects are shown and the first-person ones hidden; false
    /// does the reverse.
    /// </summary>
    public void ThirdPersonActive(bool set)
    {
        if (set)
        {
            for (int i = 0; i < Player_Third.Length; i++)
            {
                Player_Third[i].SetActive(true);
            }
            for (int i = 0; i < Player_First.Length; i++)
            {
                Player_First[i].SetActive(false);
            }
        }
        if (!set)
        {
            for (int i = 0; i < Player_Third.Length; i++)
            {
                Player_Third[i].SetActive(false);
            }
            for (int i = 0; i < Player_First.Length; i++)
            {
                Player_First[i].SetActive(true);
            }
        }
    }
    public void ToggleCamtoPlayer()
    {
        Debug.Log("Pressed");

        // Each object changes only if it is not already in the target state, so a second call
        // changes nothing except replaying the start sound and reselecting third person.
        if (!Gameplay.activeInHierarchy)
        {
            Gameplay.SetActive(true);
        }
        if (Cam.activeInHierarchy)
        {
            Cam.SetActive(false);
        }

        if (!SoundObject.activeInHierarchy)
        {
            SoundObject.SetActive(true);
        }

        if (!Pause.activeInHierarchy)
        {
            Pause.SetActive(true);
        }
        if (Instruction.activeInHierarchy)
        {
            Instruction.SetActive(false);
        }
        if (!map.activeInHierarchy)
        {
            map.SetActive(true);
        }
        // Enemies stay hidden in the scene named Chap2Intro.
        if (!enemyObj.activeInHierarchy && Application.loadedLevelName != "Chap2Intro")
        {
            enemyObj.SetActive(true);
        }
        if (!PlayerPoint.activeInHierarchy)
        {
            PlayerPoint.SetActive(true);
        }
        // These lines run every time, so the toggle button always disappears once play starts.
        Toggle_Button1st.SetActive(false);
        LookPad.SetActive(true);
        ThirdPersonActive(true);
        GameSounds.instance.PlaySound("S");
    }
    public void LetsGo()
    {
        Instruction.SetActive(true);
    }

    public void ChangePerson()
    {
        ThirdPersonActive(false);
    }
}
