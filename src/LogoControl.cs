using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DelayToMain());
    }

    IEnumerator DelayToMain()
    {
        // Holds the splash for one second, then loads the scene named "Main".
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("Main");
    }
}
