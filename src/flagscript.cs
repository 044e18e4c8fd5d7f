/*
 * Applies the player's saved country material to a flag at Start. ChangeFlag shows the camera and
 * the new flag in place of the old one, hides the button, and three seconds later sets
 * GameManager.winflag.
 */
using UnityEngine;

public class flagscript : MonoBehaviour {

    public GameObject flag, flag_old, cam,btn;
    public Material[] mat;


    // Use this for initialization
    void Start () {
        int i = PlayerPrefs.GetInt("Country");
        // Country is the index stored by SelctCounty, so mat must be ordered the same way as the
        // country choices.
        flag.gameObject.GetComponent<SkinnedMeshRenderer>().material = mat[i];
        Debug.Log(i+" Country");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void ChangeFlag()
    {
        cam.SetActive(true);
        flag_old.SetActive(false);
        btn.SetActive(false);
        flag.SetActive(true);
        Invoke("Win", 3f);
    }

    void Win()
    {
        GameManager.winflag = true;
    }
}
