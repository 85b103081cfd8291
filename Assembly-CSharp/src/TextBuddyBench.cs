using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This component has no behaviour; both callbacks are empty.
/// </summary>
public class TextBuddyBench : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
