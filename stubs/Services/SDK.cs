// Stand-in of the publisher's ad SDK (rewarded video, interstitial): a video is always available,
// plays for a few seconds of game time and ends with its reward, unless a test says otherwise.
using UnityEngine;

public class SDK : MonoBehaviour
{
    public static SDK instance;

    public bool hasVideo = true;
    public float videoDuration = 3f;

    private bool nextVideoWithoutReward;

    public bool VideoIsPlay { get; private set; }

    public bool CanGetReward { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    public bool IsVideo()
    {
        Debug.Log("SDK : IsVideo : hasVideo = " + hasVideo);
        return hasVideo;
    }

    public void ShowVideo()
    {
        CanGetReward = false;
        if (!hasVideo)
        {
            Debug.Log("SDK : ShowVideo : no video available");
            VideoIsPlay = false;
            return;
        }

        Debug.Log("SDK : ShowVideo : playing for " + videoDuration + " s");
        VideoIsPlay = true;
        CancelInvoke("EndVideo");
        Invoke("EndVideo", videoDuration);
    }

    public void Inters()
    {
        Debug.Log("SDK : Inters : interstitial shown");
    }

    /// <summary>
    /// For tests: the next video ends without its reward.
    /// </summary>
    public void NextVideoWithoutReward()
    {
        nextVideoWithoutReward = true;
    }

    private void EndVideo()
    {
        CanGetReward = !nextVideoWithoutReward;
        nextVideoWithoutReward = false;
        VideoIsPlay = false;
        Debug.Log("SDK : EndVideo : CanGetReward = " + CanGetReward);
    }
}
