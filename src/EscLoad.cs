/*
 * On the frame Escape is pressed, loads lvlToLoad by build index if it parses as an integer,
 * otherwise by scene name.
 */
using UnityEngine;

public class EscLoad : MonoBehaviour
{
    public string lvlToLoad;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            int loadNum = 0;
            if (int.TryParse(this.lvlToLoad, out loadNum))
            {
                Application.LoadLevel(loadNum);
            }
            else
            {
                Application.LoadLevel(this.lvlToLoad);
            }
        }
    }
}
