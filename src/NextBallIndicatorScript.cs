/*
 * Keeps one scene-wide instance reachable through the static handler and destroys later
 * duplicates. SelfState toggles the indicator object and resets its anchored position each time.
 */
using UnityEngine;

public class NextBallIndicatorScript : MonoBehaviour {
    public GameObject selfGO;
    public static NextBallIndicatorScript handler;
    public RectTransform selfRectTransform;

    private void Awake() {
        if(handler == null) {
            handler = this;
        } else {
            Destroy(gameObject);
        }
    }

    public void SelfState(bool _state) {
        selfGO.SetActive(_state);
        selfRectTransform.anchoredPosition = new Vector2(-350, 600);
    }
}
