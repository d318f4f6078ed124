/*
 * Each frame clamps the stored "SoulCount" to 0–100 and shows it on a slider. Pressing Q takes 10
 * away after the clamp, so a count below 10 goes negative until the next frame resets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class Soul_UI : MonoBehaviour
{
    public Slider UI_Slider;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (DataStorage.Instance.GetInt("SoulCount", 0) >= 100)
        {
            DataStorage.Instance.SetInt("SoulCount", 100);
        }else if (DataStorage.Instance.GetInt("SoulCount", 0) <= 0)
        {
            DataStorage.Instance.SetInt("SoulCount", 0);
        }
        UI_Slider.value = DataStorage.Instance.GetInt("SoulCount", 0);

        if (Input.GetKeyDown(KeyCode.Q))
        {
            DataStorage.Instance.SetInt("SoulCount", DataStorage.Instance.GetInt("SoulCount", 0) - 10);
        }
    }
}
