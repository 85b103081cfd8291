/*
 * Enables the OK button each frame only for names of 1 to 19 characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameChecker : MonoBehaviour
{
    public Text nameText;
    public Button okBtn; 
	void Update () {
        okBtn.interactable = nameText.text.Length > 0 && nameText.text.Length < 20;
	}
	
	
}
