/*
 * Chains animations. AnimEnded starts nextObj's Animator and detaches it from its parent when
 * nextObj is already active, otherwise just activates it, then deactivates this object.
 */
using UnityEngine;

public class animScript2 : MonoBehaviour
{

    public GameObject nextObj;
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {

    }
    public void AnimEnded()
    {
        if(nextObj.activeInHierarchy)
        {
            nextObj.gameObject.GetComponent<Animator>().enabled = true;
            // Detaching keeps nextObj visible when this object is deactivated below; a child would
            // be hidden along with its parent.
            nextObj.transform.parent = null;
        }
        else
        {
            nextObj.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
