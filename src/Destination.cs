/*
 * Watches the player approach a target point. Within 3 units both are hidden, a camera is shown
 * and the helicopter's Animator starts, and from then on the camera turns toward the helicopter
 * every frame.
 */
using UnityEngine;

public class Destination : MonoBehaviour
{

    public GameObject Cam, heli, Player, point;
    float dist;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Requiring both objects to be active makes the trigger fire once, because both are
        // deactivated right after it.
        if (Player.activeInHierarchy && point.activeInHierarchy)
        {
            dist = Vector3.Distance(Player.transform.position, point.transform.position);
            if (dist < 3f)
            {
                ActivateAnimation();
                Player.SetActive(false);
                point.SetActive(false);
            }
        }

        if (Cam.activeInHierarchy)
        {

            Cam.transform.LookAt(heli.transform);
        }
    }
    void ActivateAnimation()
    {
        Cam.SetActive(true);
        heli.gameObject.GetComponent<Animator>().enabled = true;
    }
}
