/*
 * Counts completed objectives. When the count reaches the length of objs, it shows the explosion,
 * hides the gate and activates the enemy object. UpdateObjs is reached through the static
 * instance.
 */
using UnityEngine;

public class LevelObjs : MonoBehaviour {

    public static LevelObjs instance;
    public GameObject[] objs;
    int Obj_Length, Obj_Comp;
    public GameObject Explosion, Gate, EnemyObj;

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        Obj_Length = objs.Length;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void UpdateObjs()
    {
        Obj_Comp++;
        // Testing for equality makes the reveal happen exactly once; later calls push the count
        // past the length and do nothing.
        if(Obj_Comp == objs.Length)
        {
            Explosion.SetActive(true);
            Gate.SetActive(false);
            EnemyObj.SetActive(true);
        }
    }
}
