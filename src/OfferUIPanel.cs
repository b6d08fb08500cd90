using UnityEngine;

public class OfferUIPanel : MonoBehaviour {

    public RotateStar TweenAnimation;
    private iTween anim;

    /// <summary>
    /// Restarts the iTween on TweenAnimation's object only when it is stopped and NeedToRestart
    /// reports true, caching the component.
    /// </summary>
    public void OnShow()
    {
        if (TweenAnimation)
        {
            if (!anim)
            {
                anim = TweenAnimation.GetComponent<iTween>();
            }

            if (anim && !anim.isRunning && anim.NeedToRestart())
            {
                anim.isRunning = true;
            }
        }
    }

    public void OnHide()
    {
    }
}
