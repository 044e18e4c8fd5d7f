/*
 * Counts kills against a level's fixed enemy list and reveals enemies one by one. Each
 * GenerateNext call activates the next array slot, lowers the progress bar and plays a kill sound
 * through GameSounds. After the last enemy it either sets GameManager.winflag directly or, when
 * obj has entries, shows an instruction, activates obj[0] and hands control to the player through
 * PLayerButtons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class EnemyCounter : MonoBehaviour
{
    public static EnemyCounter instance;
    public GameObject[] obj;
    public GameObject[] Enemies;
    public Slider ProgressBar;
    public Text txtPercent, txtTotal, txtKilled, txtInstruct;
    int next ;
    float ValueToAdd;
    public GameObject Instruction;
    public string stringInstruct;
    void Awake()
    {
        instance = this;
        // This is each kill's share of a 100-point bar; with 4 enemies it is 25.
        ValueToAdd = 100f / Enemies.Length;
        Debug.Log(ValueToAdd + "Percentage");
        txtTotal.text = Enemies.Length.ToString();
    }
	// Use this for initialization
	void Start () {
        next = 0;
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GenerateNext()
    {
        next++;
        // The bar counts down, so a bar set to 100 reaches 0 on the last kill.
        ProgressBar.value -= ValueToAdd;
        txtKilled.text = next.ToString();
        GameSounds.instance.PlaySound("E");
        if (next == Enemies.Length)
        {
            if (obj.Length == 0)
            {
                SHowWin();
            }
            else
            {
                StartCoroutine(ShowObj());
            }
        }
        else
        {
            // After the increment, next is the index of the enemy to reveal, so Enemies[0] is
            // never activated here. Null slots are skipped, but they still count toward the total.
            if (Enemies[next] != null)
            {
                Enemies[next].SetActive(true);
            }
        }
        
        
    }

    void SHowWin()
    {
        GameManager.winflag = true;
    }


    IEnumerator ShowObj()
    {
        yield return new WaitForSeconds(2.5f);
        txtInstruct.text = stringInstruct;
        Instruction.SetActive(true);
        obj[0].SetActive(true);
        yield return new WaitForSeconds(3f);
        // Runs 3 s after the instruction appears and switches from the cutscene camera to
        // gameplay.
        PLayerButtons.instance.ToggleCamtoPlayer();
    }
}
