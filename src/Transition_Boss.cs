/*
 * On start, spawns one copy of the TransitionIn prefab under this object, with its edges placed on
 * its anchors.
 */
using UnityEngine;

public class Transition_Boss : MonoBehaviour {

    public GameObject TransitionIn;
    public GameObject TransitionOut;
    public GameObject[] Bosses;

	// Use this for initialization
	void Start () {
        LoadTransitionIn();
	}

    void LoadTransitionIn()
    {
        GameObject TransitionInObj = Instantiate(TransitionIn);
        TransitionInObj.transform.SetParent(this.gameObject.transform);
        // SetParent keeps world transform by default, so scale is reset to 1 and both offsets are
        // zeroed afterwards.
        TransitionInObj.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        TransitionInObj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        TransitionInObj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }
}
