/*
 * Copies ObjectToGetTag's tag onto ObjectToPlaceTag on each click; ObjectToGetTag needs a Button
 * component when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tagger : MonoBehaviour
{
    public GameObject ObjectToGetTag;
    public GameObject ObjectToPlaceTag;

    void Start()
    {
        ObjectToGetTag.GetComponent<Button>().onClick.AddListener(TagIt);
    }

    void Update()
    {

    }

    void TagIt()
    {
        ObjectToPlaceTag.tag = ObjectToGetTag.tag;
    }
}
