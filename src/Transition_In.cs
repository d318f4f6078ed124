/*
 * Plays a screen transition. On start it spawns the TransitionIn prefab under this object. Each
 * frame it reads the HandState_Behaviour on the object tagged StageFlag, and spawns a
 * TransitionOut copy while that component's OverPower flag is true.
 */
using UnityEngine;

public class Transition_In : MonoBehaviour
{
    public GameObject TransitionIn;
    public GameObject TransitionOut;

    GameObject GameFlag;

    // Use this for initialization
    void Start()
    {
        // Looked up once; Update relies on this object existing and carrying HandState_Behaviour.
        GameFlag = GameObject.FindGameObjectWithTag("StageFlag");
        LoadTransitionIn();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameFlag.GetComponent<HandState_Behaviour>().OverPower == true)
        {
            LoadTransitionOut();
        }
    }


    void LoadTransitionIn()
    {
        GameObject TransitionInObj = Instantiate(TransitionIn);
        TransitionInObj.transform.SetParent(this.gameObject.transform);
        // Unit scale and zero offsets undo the world transform kept by SetParent and put the
        // copy's edges exactly on its anchors.
        TransitionInObj.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        TransitionInObj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        TransitionInObj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }

    void LoadTransitionOut()
    {
        // Placed the same way as in LoadTransitionIn: made a child of this object, with unit scale
        // and zero offsets.
        GameObject TransitionOutObj = Instantiate(TransitionOut);
        TransitionOutObj.transform.SetParent(this.gameObject.transform);
        TransitionOutObj.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        TransitionOutObj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        TransitionOutObj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }
}
