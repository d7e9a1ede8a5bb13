using UnityEngine;
using PromotSystem;

public class MoreGameAnimation : MonoBehaviour
{
    public bool hasPromote = false;

    public GameObject hasObject;

    public GameObject noObject;

    public float timeDuration;

    public UiAnimation yoAnimation;

    float timer = 0;

    bool isPlaying = false;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        timer = timeDuration;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        hasObject.SetActive(PromotSystemManagers.Instance().enablePromot);
        noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);

        if (hasObject.activeInHierarchy || hasObject.activeSelf == true)
        {
            timer += Time.unscaledDeltaTime;
            if (!isPlaying && timer > timeDuration)
            {
                isPlaying = true;
                UnityEngine.Events.UnityAction action = null;
                if (yoAnimation.loop == 0)
                {
                    action = () => 
                    {
                        EndPlayAnimation();
                    };
                }
                yoAnimation.PlayOnce(action, true);
                if (yoAnimation.loop != 0) DG.Tweening.DOVirtual.DelayedCall(0.5f, EndPlayAnimation);
            }
        }
    }

    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;
        UITween.ShowTween("melteviaShake");
    }
}
