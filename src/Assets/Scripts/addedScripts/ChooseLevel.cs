/*
 * Drives a three-entry level menu. Arrow keys or the left stick move the selection with
 * wrap-around, the selected entry is tinted red and the others white every frame, and a confirm
 * press loads the chosen scene. The static Controller flag records whether a level was picked with
 * the Start_1 button (true) or the Space key (false), and keeps its value after the scene load.
 */
using UnityEngine;

public class ChooseLevel : MonoBehaviour
{
    private int menuposition;
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Back;

    public static bool Controller;
    public bool canMove = true;
    private float VerticalInput;

    /// <summary>
    /// The order matters: menuposition 0, 1 and 2 is cast straight to Level1, Level2 and Back.
    /// </summary>
    private enum Menu
    {
        Level1, Level2, Back
    };

    private Menu selected;

    private string LYAxis = "L_YAxis_1";
    private string SelectButton = "Start_1";

    void Update()
    {
        //Setting up input for choosing menu items
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            menuposition++;

            // Example: from Back (2), Down gives 3, which wraps to Level1 (0); from Level1, Up
            // wraps to Back.
            if (menuposition > 2)
            {
                menuposition = 0;
            }

            selected = (Menu)menuposition;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            menuposition--;

            if (menuposition < 0)
            {
                menuposition = 2;
            }

            selected = (Menu)menuposition;
        }

        VerticalInput = Input.GetAxis(LYAxis);

        // The stick must return to exactly 0 or wait out the 0.2 s Invoke before it can step
        // again, so holding it repeats one step every 0.2 seconds.
        if (VerticalInput == 0)
        {
            canMove = true;
        }

        if (canMove == true)
        {
            // A positive axis value steps the same way as the Down arrow.
            if (VerticalInput > 0.7f)
            {
                menuposition++;
                canMove = false;
                Invoke("activateCanMove", 0.2f);

                if (menuposition > 2)
                {
                    menuposition = 0;
                }

                selected = (Menu)menuposition;
            }


            if (VerticalInput < -0.7f)
            {
                menuposition--;
                canMove = false;
                Invoke("activateCanMove", 0.2f);

                if (menuposition < 0)
                {
                    menuposition = 2;
                }

                selected = (Menu)menuposition;
            }
        }





        //Setting up the effects if chosen
        switch (selected)
        {
            case Menu.Level1:
                Level1.GetComponent<Renderer>().material.color = Color.red;
                Back.GetComponent<Renderer>().material.color = Color.white;
                Level2.GetComponent<Renderer>().material.color = Color.white;
                break;

            case Menu.Level2:
                Level2.GetComponent<Renderer>().material.color = Color.red;
                Back.GetComponent<Renderer>().material.color = Color.white;
                Level1.GetComponent<Renderer>().material.color = Color.white;
                break;

            case Menu.Back:
                Back.GetComponent<Renderer>().material.color = Color.red;
                Level2.GetComponent<Renderer>().material.color = Color.white;
                Level1.GetComponent<Renderer>().material.color = Color.white;
                break;

            default:
                break;
        }

        //what happens when new game is selected
        if (Input.GetButtonDown(SelectButton))
        {
            switch (selected)
            {
                case Menu.Level1:
                    Controller = true;
                    Application.LoadLevel(1);
                    break;

                case Menu.Level2:
                    Controller = true;
                    Application.LoadLevel(2);
                    break;

                // Back loads scene 0 without changing Controller.
                case Menu.Back:
                    Application.LoadLevel(0);
                    break;

                default:
                    break;
            }
        }

        // Space is checked after the Start_1 button, so if both come in one frame Controller ends
        // up false.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            switch (selected)
            {
                case Menu.Level1:
                    Controller = false;
                    Application.LoadLevel(1);
                    break;

                case Menu.Level2:
                    Controller = false;
                    Application.LoadLevel(2);
                    break;

                case Menu.Back:
                    Application.LoadLevel(0);
                    break;

                default:
                    break;
            }
        }
    }

    void activateCanMove()
    {
        canMove = true;
    }
}
