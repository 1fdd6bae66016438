/*
 * Sets the loading panel's label to the translated loading text at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenuUI : MonoBehaviour {

    public Text loadingTextUI;

    void Start () {
        loadingTextUI.text = Localization.Translate("_Loading");
    }

    void Update () {

    }
}
