/*
 * Moves a menu wasp right every frame by 0.1 or 0.15 units, chosen at random, and puts it back at
 * its starting position once its screen x reaches 1920 pixels.
 */
using UnityEngine;

public class menu_wasp : MonoBehaviour {


    bool zmena = true;
    float xPosition;
    float yPosition;

    // Use this for initialization
    void Start () {
        Vector3 position = transform.position;
        xPosition = position.x;
        yPosition = position.y;
        transform.position = position;
    }
	
	// Update is called once per frame
	void Update () {

        float spriteW = GetComponent<Renderer>().bounds.size.x;

        if(Camera.main.WorldToScreenPoint(transform.position).x >= 1920)
        {
            Vector3 target = transform.position;
            target.x = xPosition;
            target.y = yPosition;
            transform.position = target;
        }

        randomLet();

    }

    void randomLet()
    {

        Vector3 position = transform.position;

        // Integer Range excludes 2, so rnd is 0 or 1, giving each step size about even odds.
        int rnd = Random.Range(0, 2);

        if(zmena){
            zmena = false;
        }
        else
        {
            zmena = true;
        }
        

        

        if (rnd == 1)
        {
            position.x += 0.15f;
        }
        else
        {
            position.x += 0.1f;
        }
        transform.position = position;


    }

}
