/*
 * Makes a pickup objective. Once the player comes within 2 units, the pick button appears.
 * PickUpButton wins the level by setting GameManager.winflag, removes the minimap marker, hides
 * the button and destroys the object.
 */
using UnityEngine;

public class Objectivess : MonoBehaviour
{

    public GameObject Player, btnPick;
    float dist;
    bool destroyed;
    // Use this for initialization
    void Start()
    {
        destroyed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!destroyed)
        {
            dist = Vector3.Distance(Player.transform.position, gameObject.transform.position);
            if (dist < 2f)
            {
                btnPick.SetActive(true);
                // destroyed only stops the distance check once the button is shown; the object
                // itself stays until PickUpButton runs.
                destroyed = true;
            }
        }
    }

    public void PickUpButton()
    {
        GameManager.winflag = true;
        GetComponent<bl_MiniMapItem>().DestroyItem(true);
        btnPick.SetActive(false);
        Destroy(gameObject);
    }
}
