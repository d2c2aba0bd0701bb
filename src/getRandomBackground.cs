/*
 * Picks one of three background sprites at random on start and stores the choice in public static
 * fields other scripts can read.
 */
using UnityEngine;

public class getRandomBackground : MonoBehaviour
{
    public static int randomValue = 1;
    public static bool isDark = false;

    // Use this for initialization
    void Start()
    {
        Sprite sprite_1 = Resources.Load<Sprite>("Graphics/pozadi_01");
        Sprite sprite_2 = Resources.Load<Sprite>("Graphics/pozadi_02");
        Sprite sprite_3 = Resources.Load<Sprite>("Graphics/pozadi_03");
        // The integer Random.Range excludes its upper bound, so the value is 1, 2 or 3; only 3
        // sets isDark.
        randomValue = Random.Range(1, 4);

        if (randomValue == 3)
        {
            isDark = true;
            GetComponent<SpriteRenderer>().sprite = sprite_3;
        }
        else if (randomValue == 2)
        {
            isDark = false;
            GetComponent<SpriteRenderer>().sprite = sprite_2;
        }
        else
        {
            isDark = false;
            GetComponent<SpriteRenderer>().sprite = sprite_1;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
