/*
 * Fills a health slider at start, then each frame copies its value into hp and shows "HP current /
 * max", or a dash at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using HQClient;

public class SliderTest : MonoBehaviour
{
    public bool hit;
    public float dmg;
    public float hp;
    public Slider self;
    public Text H_number;

    void Start()
    {
        self.value = self.maxValue;
    }

    void Update()
    {
        hp = self.value;
        if (self.value == 0)
        {
            H_number.text = "         -";
        }
        else
        {
            // Both values are cut to whole numbers before formatting, so 12.7 shows as 12.
            H_number.text = "HP " + HQTextifier.Textify((int)self.value) + " / " + HQTextifier.Textify((int)self.maxValue);
        }
    }
}
