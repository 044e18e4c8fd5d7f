/*
 * Reveals a story text letter by letter. Start launches a coroutine that appends one character of
 * text to txtStory every 0.05 s, then shows btnToggle once all letters are out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeIt : MonoBehaviour {

    public Text txtStory;
    public string text;
    public GameObject btnToggle;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(TypeText());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator TypeText()
    {
        foreach (char letter in text.ToCharArray())
        {
            // Appends to whatever txtStory already holds; a 200-character text takes about 10 s.
            txtStory.text += letter;
            yield return new WaitForSeconds(0.05f);
        }
        btnToggle.SetActive(true);
    }
}
