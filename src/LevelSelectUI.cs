/*
 * Builds the level-select carousel and handles its buttons. At start it creates one preview tile
 * under the scroll panel for each entry in Daemon.instance.levels. Unlocked levels show their high
 * score; locked ones show their unlock requirement and are dimmed. The left and right handlers
 * move currentSelected, shift the scroll content so the chosen tile lines up with the view, and
 * refresh the play button. Playing stores the index in Daemon.currentLevel, precaches prefabs,
 * shows the loading panel and loads the level scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectUI : MonoBehaviour {
    public GameObject scrollPanelbase;
    public GameObject levelPreviewTemplate;
    public RectTransform scrollViewRectTrans;
    public Button playButton;

    public Text backButtonTextUI;
    public Text titleTextUI;

    /// <summary>
    /// Translated once in Start and reused for every tile caption and every play-button refresh.
    /// </summary>
    private string _highScore;
    private string _pointsNeededOn;
    private string _toUnlock;
    private string _locked;
    private string _play;
    private string _back;

    private MainMenuUI mainMenu;
    private List<LevelPVElem> pvItems;
    /// <summary>
    /// Stays -1 until Start has built the tiles, then becomes 0. It indexes both pvItems and
    /// Daemon.instance.levels, so the two must keep the same length and order.
    /// </summary>
    private int currentSelected = -1;

    void Start () {
        _highScore = Localization.Translate("_High score");
        _pointsNeededOn = Localization.Translate("_points needed on");
        _toUnlock = Localization.Translate("_to unlock");
        _locked = Localization.Translate("_Locked");
        _play = Localization.Translate("_Play");
        _back = Localization.Translate("_Back");

        pvItems = new List<LevelPVElem>(Daemon.instance.levels.Length);
        // Forcing level 0 open before the loop guarantees the locked branch below, which reads
        // levels[i - 1], never runs for i = 0.
        Daemon.instance.levels[0].unlocked = true;

        for(int i = 0; i < Daemon.instance.levels.Length;i++) {
            LevelData data = Daemon.instance.levels[i];
            GameObject nItem = (GameObject)Instantiate(levelPreviewTemplate);
            nItem.GetComponent<RectTransform>().SetParent(scrollPanelbase.transform);
            // SetParent keeps world scale by default, which can leave a non-unit local scale under
            // the panel; resetting it makes every tile match the template's size.
            nItem.transform.localScale = Vector3.one;
            pvItems.Add(nItem.GetComponent<LevelPVElem>());
            // The sprite covers the whole preview texture, with its pivot at the bottom-left
            // corner.
            Sprite myNewSprite = Sprite.Create(data.preview, new Rect(0, 0, data.preview.width, data.preview.height), Vector2.zero);
            pvItems[i].previewImage.sprite = myNewSprite;
            if(data.unlocked) {
                pvItems[i].textUI.text = data.localizedName + "\n" + _highScore + ": " + data.highScore;
                pvItems[i].textUI.color = Color.white;
            } else {
                // Three lines: the level name, then the requirement and the translated "points
                // needed on", then the previous level's name and "to unlock". For example: "Reef",
                // "500 points needed on", "Bay to unlock".
                pvItems[i].textUI.text = data.localizedName + "\n" + data.unlockRequirement + " " + _pointsNeededOn + "\n" + Daemon.instance.levels[i - 1].localizedName + " " + _toUnlock;
                // Dims the locked preview to 30% brightness at full opacity; unlocked tiles keep
                // the image's own color.
                pvItems[i].previewImage.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
            }
        }

        currentSelected = 0;
        backButtonTextUI.text = _back;
        UpdatePlayButton();
        titleTextUI.text = Localization.Translate("_Level Select");
    }

    void Update () {

    }

    public void PlaySelectedUI() {
        // unlockAllLevels overrides the per-level flag; otherwise a click on a locked level does
        // nothing.
        if(Daemon.instance.levels[currentSelected].unlocked || Daemon.instance.unlockAllLevels) {
            Daemon.currentLevel = currentSelected;
            Daemon.instance.preloader.PrecachePrefabs();
            // The loading panel is switched in before the scene load is requested.
            PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Loading);
            Application.LoadLevel("LevelScene");
        }
    }

    public void BackUI() {
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.MainMenu);
    }

    public void MoveRightUI() {
        // At the last tile the index and sound are skipped, but the scroll and button refresh
        // below still run and re-align the view.
        if(currentSelected < pvItems.Count - 1) {
            MonoBehaviourSingleton<SoundManager>.Instance.LeftRightButtonClick();
            currentSelected++;
        }
        this.ScrollTo(pvItems[currentSelected].GetComponent<RectTransform>());
        UpdatePlayButton();
    }

    public void MoveLeftUI() {
        // At the first tile the index stays 0 and only the scroll and button refresh run.
        if(currentSelected > 0) {
            MonoBehaviourSingleton<SoundManager>.Instance.LeftRightButtonClick();
            currentSelected--;
        }
        this.ScrollTo(pvItems[currentSelected].GetComponent<RectTransform>());
        UpdatePlayButton();
    }

    /// <summary>
    /// Shifts the content horizontally by the gap between the view's left edge and the item's left
    /// edge. Example: if the view's local xMin is -200 and the item's left edge sits at 150 in view
    /// space, the distance is -350. Content x drops by 350, moving the item to -200 when view and
    /// content share a scale.
    /// </summary>
    private void ScrollTo(RectTransform item) {
        RectTransform content = scrollPanelbase.GetComponent<RectTransform>();
        Vector2 pos = content.anchoredPosition;
        pos.x += this.CalculateDistanceBetweenRectTransforms(scrollViewRectTrans, item).x;
        content.anchoredPosition = pos;
    }

    /// <summary>
    /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that order. So [0]
    /// gives both minima, [2] gives xMax and [1] gives yMax. z is dropped, and the result only
    /// matches the rect when it is not rotated.
    /// </summary>
    private Rect CalculateWorldRect(RectTransform bTransform) {

        Vector3[] bPoints = new Vector3[4];

        bTransform.GetWorldCorners(bPoints);

        Rect BWorldRect = new Rect(0, 0, 1, 1);
        BWorldRect.xMin = bPoints[0].x;
        BWorldRect.xMax = bPoints[2].x;
        BWorldRect.yMin = bPoints[0].y;
        BWorldRect.yMax = bPoints[1].y;

        return BWorldRect;
    }


    /// <summary>
    /// Draws radius-3 spheres at the rect's corners: red bottom-left, green bottom-right, blue
    /// top-left, yellow top-right. Gizmos calls only render from a gizmo-drawing callback.
    /// </summary>
    private void DrawCorners (Rect rect) {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(new Vector3(rect.xMin, rect.yMin), 3);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(new Vector3(rect.xMax, rect.yMin), 3);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(new Vector3(rect.xMin, rect.yMax), 3);
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(new Vector3(rect.xMax, rect.yMax), 3);
    }

    void OnDrawGizmos () {

    }

    /// <summary>
    /// Draws the four edges as Debug lines, visible in the Scene view for duration seconds.
    /// </summary>
    private void DrawRectangle(Rect rect, Color color, float duration){
        Vector3 bl = new Vector3(rect.xMin, rect.yMin);
        Vector3 br = new Vector3(rect.xMax, rect.yMin);
        Vector3 tl = new Vector3(rect.xMin, rect.yMax);
        Vector3 tr = new Vector3(rect.xMax, rect.yMax);

        Debug.DrawLine(bl, br, color, duration);
        Debug.DrawLine(bl, tl, color, duration);
        Debug.DrawLine(tl, tr, color, duration);
        Debug.DrawLine(br, tr, color, duration);

    }

    /// <summary>
    /// Converts b's world bottom-left corner into a's local space and subtracts it from a's local
    /// bottom-left. Adding the result to b's position would put b's lower-left corner on a's.
    /// </summary>
    private Vector2 CalculateDistanceBetweenRectTransforms(RectTransform a, RectTransform b){

        Rect bWorldRect = this.CalculateWorldRect(b);
        Vector3 convPos = a.InverseTransformPoint(bWorldRect.position);

        return new Vector2(a.rect.xMin- convPos.x , a.rect.yMin - convPos.y);
    }

    private void UpdatePlayButton() {
        if(Daemon.instance.levels[currentSelected].unlocked || Daemon.instance.unlockAllLevels) {
            playButton.interactable = true;
            // The first Text found among the button's children, inactive ones included, is taken
            // as its label.
            Text[] txts = playButton.GetComponentsInChildren<Text>(true);
            txts[0].text = _play;
        } else {
            playButton.interactable = false;
            Text[] txts = playButton.GetComponentsInChildren<Text>(true);
            txts[0].text = _locked;
        }
    }
}
