/*
 * Copies TheOneToDiss's tag onto DissBtn each time TheOneToDiss is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagDisser : MonoBehaviour
{
    public Button DissBtn;
    public Button TheOneToDiss;

    void Start()
    {
        TheOneToDiss.onClick.AddListener(DissThem);
    }

    void DissThem()
    {
        DissBtn.tag = TheOneToDiss.tag;
    }
}
