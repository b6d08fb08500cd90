/*
 * Runs a news carousel: news items read from disk fill a fixed run of panels, one panel at a time
 * is shown, and a matching indicator sprite is highlighted. The view auto-advances after
 * newsTimeSeconds or moves on manual next and previous calls. With a scroll area the position is
 * its normalized Value; otherwise the parent of the panels is moved so the chosen panel lands
 * where panel 0 stood at Awake. currentNewsIdx, isTransitioning and activePanels are shared by all
 * paths. Each finished transition restarts the timer, and each panel state change re-runs the
 * indicator layout, which may jump back to the first visible panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NewsUI : MonoBehaviour
{
    public delegate void NewsClick(NewsPanelUI panel);
    public event NewsClick News_OnClick;

    [SerializeField]
    private int newsPanelOffset;

    [SerializeField]
    private int MAX_NEWS = 3;

    [SerializeField]
    private float transitionTimeSeconds = 0.2f;

    [SerializeField]
    private float newsTimeSeconds = 3;

    [SerializeField]
    private NewsLoader loader;

    private List<News> currentNews = new List<News>();

    private int currentNewsIdx = 0;

    [SerializeField]
    private List<NewsPanelUI> panels = new List<NewsPanelUI>();

    [SerializeField]
    private Color indicatorNotSelectedColor = new Color(0.4f, 0.4f, 0.4f);

    [SerializeField]
    private Color indicatorSelectedColor = new Color(1f, 1f, 1f);

    [SerializeField]
    private List<tk2dSprite> indicators = new List<tk2dSprite>();

    [SerializeField]
    private Collider swipeArea;

    [SerializeField]
    private tk2dUIScrollableArea scrollArea;

    /// <summary>
    /// True for the whole animated move, so navigation requests arriving mid-move are ignored.
    /// </summary>
    private bool isTransitioning = false;

    private Transform contentTransform;
    private Vector3 contentInitialPos;
    /// <summary>
    /// World position of panel 0 at Awake; the spot each shown panel is moved onto when no scroll
    /// area is used.
    /// </summary>
    private Vector3 currentPanelPos;

    /// <summary>
    /// Number of panels with active GameObjects, recomputed by associateIndicatorsToPanels;
    /// auto-advance and manual moves need more than one.
    /// </summary>
    private int activePanels = 0;

    /// <summary>
    /// Indicator positions captured at Awake and used as fixed slots when centering.
    /// </summary>
    private Vector3[] originalPositions;

    [SerializeField]
    private HeartsControl heartsControl;

    [SerializeField]
    private GameObject NoNewsPanel;

    private void associateIndicatorsToPanels()
    {
        // Active panels take the first indicators in order, so there must be at least as many
        // indicators as active panels.
        activePanels = 0;
        int idxInd = 0;
        for (int i = 0; i < panels.Count; ++i)
        {
            if (panels[i].gameObject.activeSelf)
            {
                panels[i].Indicator = indicators[idxInd++];
                panels[i].Indicator.gameObject.SetActive(true);
            }
        }
        activePanels = idxInd;
    }

    private void centerIndicatorsPanels()
    {
        // Example: 5 indicators and 3 active panels give newPos 2 - 1 = 1, so indicators 0 to 2
        // move to slots 1 to 3 and sit centered.
        int newPos = (indicators.Count >> 1) - (activePanels >> 1);
        int originalIdx = 0;
        for (int i = newPos; i < newPos + activePanels; ++i)
        {
            indicators[originalIdx++].transform.position = originalPositions[i];
        }
    }

    private void loadNews()
    {
        // Example: with 1 news item, MAX_NEWS 3 and offset 0, panel 0 is filled and panels 1 and 2
        // are deactivated; the index restarts at 0.
        currentNews = loader.LoadFromDisk();
        currentNewsIdx = 0;
        for (int i = 0; i < currentNews.Count && i < MAX_NEWS; ++i)
        {
            panels[i + newsPanelOffset].Populate(currentNews[i]);
        }
        if (currentNews.Count < MAX_NEWS)
        {
            for (int i = currentNews.Count; i < MAX_NEWS; ++i)
            {
                panels[i + newsPanelOffset].gameObject.SetActive(false);
            }
        }
        // All indicators are greyed before updateIndicators reassigns them to the remaining active
        // panels.
        for (int i = 0; i < indicators.Count; ++i)
            indicators[i].color = indicatorNotSelectedColor;
        updateIndicators();
    }

    void Awake()
    {
        // Both subscriptions are undone in OnDestroy; each panel state change re-runs
        // updateIndicators.
        LoadLanguage.OnLanguageChange += OnLanguageChange;
        for (int i = 0; i < panels.Count; ++i)
            panels[i].OnStateChange += updateIndicators;
        // Slots are captured before loadNews, since centering reads them.
        originalPositions = new Vector3[indicators.Count];
        for (int i = 0; i < indicators.Count; ++i)
        {
            originalPositions[i] = indicators[i].transform.position;
        }
        // Without a loader the component destroys itself instead of loading anything.
        if (loader)
        {
            if (scrollArea)
            {
                scrollArea.Value = 0;
            }
            else
            {
                // Very specific calculation done in order to set the news
                // positions correctly. From both the original position 
                // and content transform's one, we calculate the equivalent
                // position within the local coordinate system of all
                // the content space in order to calculate the position needed
                // to transform from one news panel to another

                // Initial state. Os this escenario script is attached to the 'Contents' 
                // , we get the position 
                contentTransform = panels[0].transform.parent;
                // The reference spot is recorded before loadNews, since updateIndicators may
                // already move the content relative to currentPanelPos.
                contentInitialPos = contentTransform.position;
                currentPanelPos = panels[0].transform.position;
            }
            loadNews();
            selectCurrent();
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
        // First auto-advance timer; later ones are started by each finished transition or jump.
        StartCoroutine(showNewsForTime(newsTimeSeconds));
    }

    public void NavigateToNews()
    {
        // Ignored while a UI window is open or when no listener is attached.
        if (!DeadHunter.is_ui_window_opened && News_OnClick != null)
        {
            News_OnClick(panels[currentNewsIdx]);
        }
    }

    public void MoveNext()
    {
        // Searches forward for the next active panel without wrapping; at the last visible panel
        // nothing happens.
        if (!isTransitioning && activePanels > 1 && currentNewsIdx < panels.Count - 1)
        {
            int i = currentNewsIdx + 1;
            for (; i < panels.Count && !panels[i].isActiveAndEnabled; ++i)
            {
            }
            if (i < panels.Count)
            {
                Move(i, 1);
            }
        }
    }

    private void updateScrollingArea()
    {
        if (scrollArea)
        {
            // Example: 4 panels at index 2 give 0.5, stored as a scroll Value of 0.75.
            float pos = currentNewsIdx * (1f / panels.Count);
            scrollArea.Value = pos * 1.5f;
        }
        else
        {
            // Scrolling is disabled, since the transition is automatically done.
            Vector3 panel_localcoord = panels[currentNewsIdx].transform.localPosition;
            // Moves the content only along x, so that the current panel lands on the reference
            // spot.
            Vector3 ourcontent_localvector = contentTransform.InverseTransformPoint(currentPanelPos);
            Vector3 transform_offset = ourcontent_localvector - panel_localcoord;
            Vector3 transformvector = contentTransform.TransformVector(transform_offset);
            contentTransform.transform.Translate(transformvector.x, 0, 0);
        }
    }

    public void MovePrevious()
    {
        if (!isTransitioning && currentNewsIdx > 0 && activePanels > 1)
        {
            // Same search backwards, stopping at index 0.
            int i = currentNewsIdx - 1;
            for (; i >= 0 && !panels[i].isActiveAndEnabled; --i)
            {
            }
            if (i >= 0)
            {
                Move(i, -1);
            }
        }
    }

    public void Move(int idx, int inc)
    {
        if (!isTransitioning)
        {
            // Stopping all coroutines also cancels the pending auto-advance, so the timer restarts
            // only when this move ends; inc is not used.
            StopAllCoroutines();
            StartCoroutine(moveToNextNews(idx));
        }
    }

    public bool IsInsideContent(Vector3 position)
    {
        if (swipeArea)
        {
            // Copying the collider's z reduces the test to x and y, so a point matches whatever
            // its depth.
            position.z = swipeArea.transform.position.z;
            return swipeArea.bounds.Contains(position);
        }
        if (scrollArea)
        {
            position.z = scrollArea.transform.position.z;
            return scrollArea.GetComponent<Collider>().bounds.Contains(position);
        }
        return false;
    }

    private void selectCurrent()
    {
        panels[currentNewsIdx].OnShow();
        panels[currentNewsIdx].Indicator.color = indicatorSelectedColor;
    }

    private void unselectCurrent()
    {
        panels[currentNewsIdx].OnHide();
        panels[currentNewsIdx].Indicator.color = indicatorNotSelectedColor;
    }

    private Vector3 calculateFinalPos(int newIdx)
    {
        if (scrollArea)
        {
            // Uses the same 1.5 * index / count mapping as updateScrollingArea.
            float pos = ((float)newIdx) * (1f / panels.Count);
            return Vector3.right * (1.5f * pos);
        }
        // See the Awake for an explanation on this calculation
        Vector3 currpanel_localcoord = panels[newIdx].transform.localPosition;
        Vector3 contentpos_worldasfromother_localcoord = contentTransform.InverseTransformPoint(currentPanelPos);

        // The offset from the panel's local position to the reference point, turned into world
        // space, is where the content must go for this child panel to land on currentPanelPos.
        Vector3 transform_offset = contentpos_worldasfromother_localcoord - currpanel_localcoord;
        Vector3 finalvector = contentTransform.TransformPoint(transform_offset);
        return finalvector;
    }

    private Vector3 getCurrentPos()
    {
        if (scrollArea)
        {
            return Vector3.right * scrollArea.Value;
        }
        else
        {
            return contentTransform.position;
        }
    }

    private void updateContentPosition(Vector3 newPos)
    {
        if (scrollArea)
        {
            scrollArea.Value = newPos.x;
        }
        else
        {
            contentTransform.position = newPos;
        }
    }

    private IEnumerator moveToNextNews(int newIdx)
    {
        isTransitioning = true;
        unselectCurrent();

        // So our time stamp will be 0
        float t = transitionTimeSeconds;

        Vector3 finalPos = calculateFinalPos(newIdx);
        Vector3 currentPos = getCurrentPos();

        while (t >= 0)
        {
            if (scrollArea)
            {
                scrollArea.Value = Mathf.Lerp(currentPos.x, finalPos.x, 1 - Mathf.Clamp01(t / transitionTimeSeconds));
            }
            else
            {
                contentTransform.transform.position = Vector3.Lerp(currentPos, finalPos, 1 - Mathf.Clamp01(t / transitionTimeSeconds));
            }
            t -= Time.deltaTime;
            yield return 0;
        }
        // Snaps to the exact target, since the last frame's factor can stop short of 1.
        updateContentPosition(finalPos);

        // The index changes only after the motion; until then it still names the old panel, which
        // unselectCurrent already hid.
        currentNewsIdx = newIdx;

        // And, finally, we enable the new one
        selectCurrent();
        isTransitioning = false;

        // This will lead to a recursive show news until ... something happens.
        // This is fast enough in order to be a bit harmfull
        StartCoroutine(showNewsForTime(newsTimeSeconds));

        yield break;
    }

    /**
     * Wait for a time.
     * If the news index has changed since then (due to manual translation), don't
     * do anything.
     */
    private IEnumerator showNewsForTime(float time)
    {  
        int currentIdx = currentNewsIdx;
        yield return new WaitForSeconds(time);
        // Runs only with more than one active panel; the index wraps, so with 3 panels at index 2
        // the search starts at (2 + 1) % 3 = 0.
        if (activePanels > 1)
        {
            // Calculate the next index
            int i = (currentNewsIdx + 1) % panels.Count;
            // Since photos may be not available, get the next one
            for (; !panels[i].isActiveAndEnabled; i = (i + 1) % panels.Count) {}
            Move(i, 1);
        }
        yield break;
    }

    private void updateIndicators()
    {
        associateIndicatorsToPanels();
        centerIndicatorsPanels();
        // Indicators beyond the active count are hidden.
        for (int i = activePanels; i < indicators.Count; ++i)
            indicators[i].gameObject.SetActive(false);
        if (activePanels == 0)
        {
            // With no active panel the timer stops and the placeholder panel is shown instead.
            StopAllCoroutines();
            if (NoNewsPanel && !NoNewsPanel.activeSelf)
            {
                NoNewsPanel.SetActive(true);
                // Now we need to translate it to its position
                if (contentTransform)
                {
                    Vector3 panel_localcoord = NoNewsPanel.transform.localPosition;
                    Vector3 ourcontent_localvector = contentTransform.InverseTransformPoint(currentPanelPos);
                    Vector3 transform_offset = ourcontent_localvector - panel_localcoord;
                    Vector3 finalvector = contentTransform.TransformPoint(transform_offset);
                    updateContentPosition(finalvector);
                }
            }
        }
        else
        {
            if (NoNewsPanel && NoNewsPanel.activeSelf)
            {
                NoNewsPanel.gameObject.SetActive(false);
            }
            showFirstActivePanel();
        }
    }

    private void showFirstActivePanel()
    {
        if (activePanels > 0)
        {
            // Search for the origina if its on the first idex
            int lowestIdx = 0;
            for (int i = 0; i < panels.Count; ++i)
            {
                if (panels[i].gameObject.activeSelf)
                {
                    lowestIdx = i;
                    break;
                }
            }
            // Let's see if we have selected one witht the lowest idx
            if (!panels[currentNewsIdx].gameObject.activeSelf 
                || (lowestIdx < currentNewsIdx))
            {
                // Revoke all the coroutine, since we need to 
                // change the index now and also the correct
                // position
                StopAllCoroutines();
                // A hidden current panel is not unselected, so its OnHide is skipped.
                if (panels[currentNewsIdx].gameObject.activeSelf)
                {
                    unselectCurrent();
                }
                currentNewsIdx = lowestIdx;
                Vector3 finalvector = calculateFinalPos(currentNewsIdx);
                // The jump is immediate, not animated, and the timer restarts from the new panel.
                updateContentPosition(finalvector);
                selectCurrent();
                StartCoroutine(showNewsForTime(newsTimeSeconds));
            }
        }
    }

    private void OnLanguageChange()
    {
        // Refresh the news throug the panels
        loadNews();
    }

    public void OnDestroy()
    {
        LoadLanguage.OnLanguageChange -= OnLanguageChange;
        // Panels may already be destroyed here; Unity's object check skips them.
        for (int i = 0; i < panels.Count; ++i)
            if (panels[i])
                panels[i].OnStateChange -= updateIndicators;
    }
}
