/*
 * Loads the scene named by LevelToLoad when the attached button is clicked, using a listener
 * registered in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneSwitch : MonoBehaviour {

	// SceneSwitch
    public Button self;
    public string LevelToLoad;

    void Start()
    {
        self.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        SceneManager.LoadScene(LevelToLoad);
    }
}
