using UnityEngine;

/// <summary>
/// Animation event that chains the help images: it starts the next Animator, or activates an image
/// that has none, then stops this one.
/// </summary>
public class helpAnim : MonoBehaviour {
    public GameObject nextImg;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void NextTrue()
    {
        if(nextImg.gameObject.GetComponent<Animator>())
        {
            nextImg.gameObject.GetComponent<Animator>().enabled = true;
        }
        else
        {
            nextImg.SetActive(true);
        }
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
