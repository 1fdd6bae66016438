/*
 * One row of the upgrades screen, serialized inline in UpgradesUI's array and set up from the
 * inspector plus Init. Init builds one preview tile per level entry of its UpgradeData. The
 * selection then moves with SelectNext and SelectPrev, and ScrollToSelected keeps the tile
 * aligned, the buy button's state and the avatar preview in step. Ownership is read from
 * upgradeData.level. For incremental upgrades it counts the tiers bought; otherwise it is a
 * bitmask with bit i set when item i is owned. ResetPreviews must follow Init, since it reads
 * upgradeData and pvItems.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class UpgradeGroup {
    #region Variables & definitions
    // GUI Elements
    public Button buyButtonUI;
    public Text buyButtonTextUI;
    public GameObject Lock;
    public RectTransform scrollViewRT;
    public RectTransform scrollPanelRT;

    //Funcionality Elements
    public int currentlySelected;

    public UpgradePVElem[] pvItems;
    private UpgradeData upgradeData;
    private GameObject upgradeItemTemplate;
    public DrawTexture avatarPreview;

    #region Localized Strings
    /// <summary>
    /// Static, so every group shares these; each Init call rewrites them with the same
    /// translations.
    /// </summary>
    private static string _buy;
    private static string _locked;
    private static string _purchased;
    private static string _credits;
    private static string _cost;
    private static string _credits_short;
    #endregion
    #endregion

    #region Functions
    #region Public Functions
    public void Init(GameObject itemTemplate, UpgradeData data) {
        _buy = Localization.Translate("_Buy");
        _locked = Localization.Translate("_Locked");
        _purchased = Localization.Translate("_Purchased");
        _credits = Localization.Translate("_Credits");
        _cost = Localization.Translate("_Cost");
        _credits_short = Localization.Translate("_Credits_SHORT");

        upgradeItemTemplate = itemTemplate;
        upgradeData = data;
        CreateItemPreviews();
    }

    public void ResetPreviews() {
        if (upgradeData == null) {
            Debug.Log("Not reset");
            return;
        }

        if (upgradeData.incremental) {
            // Incremental upgrades select the last tier bought, clamped at 0. For example, level 3
            // selects index 2, and level 0 selects index 0.
            if (upgradeData.level - 1 < 0) {
                currentlySelected = 0;
            }else {
                currentlySelected = upgradeData.level - 1;
            }
        }else {
            // Non-incremental groups copy the equipped choice, matching the name
            // case-insensitively. Other names keep their current selection.
            if (upgradeData.name.ToLower() == "horns") {
                currentlySelected = (int)Character.hornType;
            }

            if (upgradeData.name.ToLower() == "pets") {
                currentlySelected = (int)Daemon.instance.selectedPetFish;
            }
        }
        
        ScrollToSelected();
        UpdateBuyButton();
        avatarPreview.tex = upgradeData.levelsInformation[currentlySelected].preview;
    }

    /// <summary>
    /// Does nothing while the scroll view is inactive in the hierarchy. UpgradesUI.Update calls
    /// this every frame, so alignment, buy button and preview catch up once it is shown.
    /// </summary>
    public void ScrollToSelected() {
        if (scrollViewRT.gameObject.activeInHierarchy) {
            ScrollTo(pvItems[currentlySelected].GetComponent<RectTransform>());
            UpdateBuyButton();
            avatarPreview.tex = upgradeData.levelsInformation[currentlySelected].preview;
        }
    }

    public void SelectNext() {
        // Stops at the last tile, without sound, when the next index would reach pvItems.Length.
        if (currentlySelected + 1 < pvItems.Length) {
            MonoBehaviourSingleton<SoundManager>.Instance.LeftRightButtonClick();
            currentlySelected++;
            ScrollToSelected();
        }
    }

    public void SelectPrev() {
        if (currentlySelected > 0) {
            MonoBehaviourSingleton<SoundManager>.Instance.LeftRightButtonClick();
            currentlySelected--;
            ScrollToSelected();
            UpdateBuyButton();
        }
    }
    
    /// <summary>
    /// Incremental upgrades buy without an index; the others buy the selected item. The UI gates
    /// this through the buy button's interactable state set by UpdateBuyButton, which is refreshed
    /// afterwards to show the new ownership.
    /// </summary>
    public void ProcessPurchase() {
        if (upgradeData.incremental) {
            upgradeData.Purchase();
        }else {
            upgradeData.Purchase(currentlySelected);
        }
            
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        UpdateBuyButton();
    }

    /// <summary>
    /// Only an owned selection is applied. Non-incremental ownership needs bit currentlySelected
    /// set: level 5 (binary 101) owns items 0 and 2. Incremental ownership needs level above the
    /// index. The choice goes to the static field and to PlayerPrefs.
    /// </summary>
    public void ApplyUpgrade() {
        if (!upgradeData.incremental && (upgradeData.level & (1 << currentlySelected)) > 0 ||
            upgradeData.incremental && upgradeData.level > currentlySelected) {
            // These names are compared exactly, unlike the lower-cased match in ResetPreviews.
            if (upgradeData.name == "Horns") {
                Character.hornType = (HornType)currentlySelected;
                PlayerPrefs.SetInt("lastHornUsed", currentlySelected);
            }else if (upgradeData.name == "Pets") {
                Daemon.instance.selectedPetFish = (PilotFishType)currentlySelected;
                PlayerPrefs.SetInt("lastPilotfishUsed", currentlySelected);
            }
        }
    }

    /// <summary>
    /// Owned entries show name, the purchased label and description. Others show name, the cost
    /// label, the cost with the short credits suffix, and description. An out-of-range index
    /// returns an empty string.
    /// </summary>
    public string GetCurrentSelectionDescription() {
        if (currentlySelected >= 0 && currentlySelected < pvItems.Length) {
            UpgradeData.UpgradeLevel level = upgradeData.levelsInformation[currentlySelected];
            if (!upgradeData.incremental && (upgradeData.level & (1 << currentlySelected)) > 0 ||
                upgradeData.incremental && upgradeData.level >= currentlySelected + 1) {
                return level.name + "\n" + _purchased + "\n" + level.description;
            }else {
                return level.name + "\n" + _cost + "\n" + level.cost + _credits_short + "\n" + level.description;
            }
                
        }
        return string.Empty;
    }
    #endregion
    #region Private Functions
    private void CreateItemPreviews() {
        pvItems = new UpgradePVElem[upgradeData.levelsInformation.Length];
        for (int i = 0; i < upgradeData.levelsInformation.Length; i++) {
            // SetParent keeps world position, and the local scale is then forced back to one so
            // every tile matches the template size.
            GameObject nItem = (GameObject)GameObject.Instantiate(upgradeItemTemplate);
            nItem.GetComponent<RectTransform>().SetParent(scrollPanelRT.transform, true);
            nItem.transform.localScale = Vector3.one;
            pvItems[i] = nItem.GetComponent<UpgradePVElem>();
            pvItems[i].image.sprite = upgradeData.levelsInformation[i].spriteUI;
            if (pvItems[i].image.sprite == null) {
                // Entries without a sprite get a fully transparent image, so an empty Image does
                // not draw as a solid block.
                pvItems[i].image.color = new Color(1, 1, 1, 0);
            }
        }
    }

    private void ScrollTo(RectTransform item) {
        // Skips the shift when the item's pivot is already within 0.001 world units of the view's
        // pivot horizontally.
        if (Mathf.Abs(item.position.x - scrollViewRT.position.x) < 0.001f) {
            return;
        }

        Vector2 pos = scrollPanelRT.anchoredPosition;
        pos.x += RTUtilsUI.CalculateDistanceBetweenRectTransforms(scrollViewRT, item).x;
        scrollPanelRT.anchoredPosition = pos;
    }

    /// <summary>
    /// Three states. Owned: disabled, labelled purchased, lock hidden. Locked: cost above
    /// Daemon.credits, or an incremental tier past the next one; disabled, lock shown, label's
    /// parent hidden. Otherwise buyable. Example: incremental level 2 owns tiers 0 and 1, tier 2 is
    /// buyable if affordable, and tier 3 is locked.
    /// </summary>
    private void UpdateBuyButton() {
        if (upgradeData != null && currentlySelected > -1) {
            if (!upgradeData.incremental && ((upgradeData.level & (1 << currentlySelected)) > 0) ||
                upgradeData.incremental && upgradeData.level > currentlySelected) {
                buyButtonUI.interactable = false;
                buyButtonTextUI.text = _purchased;
                Lock.SetActive(false);
                buyButtonTextUI.transform.parent.gameObject.SetActive(true);
            } else if (upgradeData.levelsInformation[currentlySelected].cost > Daemon.credits ||
                upgradeData.incremental && upgradeData.level < currentlySelected) {
                buyButtonUI.interactable = false;
                buyButtonTextUI.text = _locked;
                Lock.SetActive(true);
                buyButtonTextUI.transform.parent.gameObject.SetActive(false);
            } else {
                buyButtonUI.interactable = true;
                buyButtonTextUI.text = _buy;
                Lock.SetActive(false);
                buyButtonTextUI.transform.parent.gameObject.SetActive(true);
            }
        }
    }
    #endregion
    #endregion
}
