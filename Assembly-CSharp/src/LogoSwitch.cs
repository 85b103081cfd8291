/*
 * Starts two timers at once: the audio plays one second in, and the Main Menu scene loads five
 * seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoSwitch : MonoBehaviour
{
    public AudioSource aud;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitSwitch());
        StartCoroutine(Sound());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator WaitSwitch()
    {
        yield return new WaitForSeconds(5f);

        SceneManager.LoadScene("Main Menu");
    }

    IEnumerator Sound()
    {
        yield return new WaitForSeconds(1f);
        aud.Play();
    }
}
