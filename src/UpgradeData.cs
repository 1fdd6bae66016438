/*
 * A purchasable upgrade whose progress is stored in PlayerPrefs under its name plus "_level". An
 * incremental upgrade is bought level by level, and level counts the levels owned. A
 * non-incremental one offers independent options, and level is a bitmask with bit k set when
 * option k is owned. Each purchase takes credits from Daemon and may unlock an achievement.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeData
{
    public string name = string.Empty;
    public string localizedName = string.Empty;
    public bool incremental = true;
    /// <summary>
    /// -1 means not yet read from PlayerPrefs.
    /// </summary>
    int _level = -1;

    public int level
    {
        get
        {
            if (_level < 0)
            {
                // A missing key is created with 0, so a new upgrade starts with nothing owned.
                if (PlayerPrefs.HasKey(name + "_level"))
                {
                    _level = PlayerPrefs.GetInt(name + "_level");
                }
                else
                {
                    _level = 0;
                    PlayerPrefs.SetInt(name + "_level", 0);
                }
            }

            return _level;
        }

        set
        {
            _level = value;
            PlayerPrefs.SetInt(name + "_level", _level);
        }
    }

    [Serializable]
    public class UpgradeLevel
    {
        public string name = string.Empty;
        [Tooltip("Text description of this upgrade")]
        public string description = string.Empty;
        [Tooltip("Cost of this upgrade")]
        public int cost;
        [Tooltip("Graphic of this upgrade in the UI")]
        public Texture2D image;
        [Tooltip("Graphic of this upgrade's effects on the shark preview")]
        public Texture2D preview;
        public Sprite spriteUI;
        [Tooltip("This level is unlocked by default")]
        public bool unlocked = false;
        [Tooltip("The Achievement that gets unlocked with the purchase of this level")]
        public string achievmentOnUnlock = string.Empty;
    }

    public UpgradeLevel[] levelsInformation = new UpgradeLevel[0];

    // Purchase incremental upgrade
    public bool Purchase()
    {
        if (incremental)
        {
            // level doubles as the index of the next level to buy, so once it reaches the array
            // length nothing more can be bought.
            if (level < levelsInformation.Length && Daemon.credits >= levelsInformation[level].cost)
            {
                Daemon.credits -= levelsInformation[level].cost;

                if (levelsInformation[level].achievmentOnUnlock != string.Empty)
                {
                    Achievements.Unlock(levelsInformation[level].achievmentOnUnlock);
                }

                level++;
                return true;
            }
            return false;
        }
        else
        {
            Debug.LogError("Can't use Purchase() on a non-incremental upgrade! Use Purchase(which) instead!");
            return false;
        }
    }

    // Purchase non-incremental upgrade
    public bool Purchase(int selected)
    {
        if (!incremental)
        {
            // The shift binds tighter than &, so this tests bit selected: selected 2 checks mask
            // 4, and owning option 0 (level 1) leads to level 5 after purchase.
            if (Daemon.credits >= levelsInformation[selected].cost && (level & 1 << selected) == 0)
            {
                Daemon.credits -= levelsInformation[selected].cost;

                if (levelsInformation[selected].achievmentOnUnlock != string.Empty)
                {
                    Achievements.Unlock(levelsInformation[selected].achievmentOnUnlock);
                }

                level |= 1 << selected;
                return true;
            }
            return false;
        }
        else
        {
            Debug.LogError("Can't use Purchase(which) on an incremental upgrade! Use Purchase() instead!");
            return false;
        }
    }

    public void Init()
    {
        // name stays untranslated because it forms the PlayerPrefs key.
        localizedName = Localization.Translate(name);

        if (!incremental)
        {
            // Options marked unlocked are set in the saved mask, which the setter writes to
            // PlayerPrefs.
            for (int k = 0; k < levelsInformation.Length; k++)
            {
                var u = levelsInformation[k];
                if (u.unlocked)
                {
                    level |= 1 << k;
                }
            }
        }

        // Level names and descriptions are replaced by their translations in place.
        foreach (var t in levelsInformation)
        {
            t.name = Localization.Translate(t.name);
            t.description = Localization.Translate(t.description);
        }
    }

}
