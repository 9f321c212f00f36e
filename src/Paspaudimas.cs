/*
 * Per-platform button: a press disables it and scores one point, and the first press on a button
 * whose number is not 0 starts the game. If an unpressed button's marker falls five units below
 * the camera, the button sets the death flag and plays its press animation; once the marker is ten
 * units below, the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using static Visoscriptas;

public class Paspaudimas : MonoBehaviour
{

    //kad bet kurio paspaudimo metu mygtukas issijungtu
    private bool arjauispasutas;
    public GameObject mirtiestaskas;
    private bool onetime;
    private bool onetime2;
    public int number;

    public void disablebutton()
    {
        if (!onetime2)
        {
            if (number > 0)
            {
                prasidejogame = true;
            }
            taskusk++;
            onetime2 = true;
        }
        GetComponent<Button>().interactable = false;
        arjauispasutas = true;
    }

    void Start()
    {
    }

    void Update()
    {
        // Once the game starts every button accepts clicks; before that only buttons numbered 0
        // are switched off.
        if (prasidejogame == true)
        {
            GetComponent<Image>().raycastTarget = true;
        }
        else if (number == 0)
        {
            GetComponent<Image>().raycastTarget = false;
        }

        if (arjauispasutas == false) // kad nenutiktu taip, kad ant vienos platformos nupaspaudus tures ir antra
        {
            if (mirtiestaskas.transform.position.y < (Camera.main.transform.position.y - 5) && !onetime)
            {
                arMires = true;
                GetComponent<Animator>().SetTrigger("Pressed");
                onetime = true;
            }
        }
        if (mirtiestaskas.transform.position.y < (Camera.main.transform.position.y - 10))
        {
            Destroy(gameObject);
        }
    }
}
