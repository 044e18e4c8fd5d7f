/*
 * Makes a drone fire at the player on a fixed schedule, first 3 s after Start and then every 8 s.
 * Each volley shows the muzzle, enables the firing audio for 4 s and deals 2 damage through
 * FPSPlayer.ApplyDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drones : MonoBehaviour
{

    public GameObject muzzle;
    public GameObject player;
    public GameObject fireAudio;
    float time;
    // Use this for initialization
    void Start()
    {
        time = Time.time + 3;
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.time >= time)
        {

            muzzle.SetActive(true);
            fireAudio.gameObject.GetComponent<AudioSource>().enabled = true;
            // Adding 8 to the scheduled time, not to Time.time, keeps the rhythm fixed: starting
            // at 0, shots fall at 3, 11 and 19 s. The 4 s Attack window ends before the next shot.
            time += 8;
            StartCoroutine(Attack());
        }


        if (muzzle.activeInHierarchy)
        {

            muzzle.transform.LookAt(player.transform.position);
        }
    }
    IEnumerator Attack()
    {
        // Damage is applied once at the start of the volley, not every frame the muzzle is shown.
        player.gameObject.GetComponent<FPSPlayer>().ApplyDamage(2f, null, false);
        yield return new WaitForSeconds(4f);
        muzzle.SetActive(false);
        fireAudio.gameObject.GetComponent<AudioSource>().enabled = false;
    }

}
