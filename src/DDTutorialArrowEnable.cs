/*
 * Hides the linked arrow whenever this component or its GameObject is disabled.
 */
using UnityEngine;

public class DDTutorialArrowEnable : MonoBehaviour {

    public GameObject arrow;

    void OnDisable()
    {
        arrow.SetActive(false);
    }
}
