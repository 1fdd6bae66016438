/*
 * Holds a preview image and a text label for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPVElem : MonoBehaviour
{
    public Image previewImage;
    public Text textUI;
}
