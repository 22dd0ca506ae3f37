using UnityEngine;

public class MainMenuExit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Has no effect in the editor; only built players exit.
            Application.Quit();
        }
    }
}
