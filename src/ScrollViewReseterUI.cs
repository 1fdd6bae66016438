/*
 * Shows or hides each scrollbar of the ScrollRect on this object depending on whether the content
 * overflows this object's rect. When the content fits, the axis's scrolling is turned off; when it
 * overflows, it is turned back on. OnEnable and OnDisable reset the enabled axes to the normalized
 * position 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewReseterUI : MonoBehaviour
{
    ScrollRect scrollRect;
    bool supportScrollHorizontal;
    bool supportScrollVertical;
    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        // Without a ScrollRect on this object, every later step does nothing.
        if (scrollRect)
        {
            // Records which axes were enabled at start with a scrollbar; only those axes are ever
            // toggled later.
            supportScrollVertical = scrollRect.vertical && scrollRect.verticalScrollbar;
            supportScrollHorizontal = scrollRect.horizontal && scrollRect.horizontalScrollbar;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (scrollRect)
        {
            if (supportScrollHorizontal)
            {
                // The IsActive checks mean each toggle happens once per crossing. When the content
                // exactly equals the view width, neither branch runs and the current state is
                // kept.
                if (scrollRect.content.rect.width < GetComponent<RectTransform>().rect.width 
                    && scrollRect.horizontalScrollbar.IsActive())
                {
                    scrollRect.horizontalScrollbar.gameObject.SetActive(false);
                    scrollRect.horizontal = false;
                }
                else if (scrollRect.content.rect.width > GetComponent<RectTransform>().rect.width 
                    && !scrollRect.horizontalScrollbar.IsActive())
                {

                    scrollRect.horizontalScrollbar.gameObject.SetActive(true);
                    scrollRect.horizontal = true;
                }
            }

            if (supportScrollVertical)
            {
                // Same rule vertically: content shorter than the view hides the bar and stops
                // vertical scrolling; taller content restores both.
                if (scrollRect.content.rect.height < GetComponent<RectTransform>().rect.height && scrollRect.verticalScrollbar.IsActive())
                {
                    scrollRect.verticalScrollbar.gameObject.SetActive(false);
                    scrollRect.vertical = false;
                }
                else if (scrollRect.content.rect.height > GetComponent<RectTransform>().rect.height && !scrollRect.verticalScrollbar.IsActive())
                {

                    scrollRect.verticalScrollbar.gameObject.SetActive(true);
                    scrollRect.vertical = true;
                }
            }
        }
    }
    void OnDisable()
    {
        ResetPositions();
    }

    void OnEnable()
    {
        // On the very first enable this runs before Start has fetched scrollRect, so nothing is
        // reset then.
        ResetPositions();
    }

    void ResetPositions()
    {
        // Reset scrollPositions
        if (scrollRect)
        {
            // Only axes currently enabled are reset, so an axis switched off because its content
            // fits keeps its position.
            if (scrollRect.horizontal)
            {
                // 1 is the right end horizontally and the top vertically.
                scrollRect.horizontalNormalizedPosition = 1;
            }
            if (scrollRect.vertical)
            {
                scrollRect.verticalNormalizedPosition = 1;
            }
        }
    }
}
