/*
 * Holds the Image of one upgrade preview tile, which UpgradeGroup fills with a level's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePVElem : MonoBehaviour
{
    public Image image;
}
