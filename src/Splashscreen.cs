/*
 * Fades the splash image out and loads the "main" scene, either once Skip is called or
 * automatically after 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splashscreen : MonoBehaviour
{
    private float _timer;
    private bool _isClicked;
    private float _timeElpasedSinceStart;

    public float transitDuration = 0.5f;

    public void Skip()
    {
        _isClicked = true;
    }

    void Update ()
    {
        _timeElpasedSinceStart += Time.deltaTime;
        if (_timeElpasedSinceStart > 5.0f)
        {
            Skip();
        }
        // Alpha falls linearly as 1 − timer / transitDuration; at 0.25 s of 0.5 s it is 0.5. At
        // full duration it is set to 0 and the scene loads.
        if (_isClicked)
        { 
            _timer += Time.deltaTime;
            if (_timer >= transitDuration)
            {
                Color c2 = GetComponent<Image>().color;
                c2.a = 0.0f;
                GetComponent<Image>().color = c2;
                SceneManager.LoadScene("main");
            }
            else
            {
                Color c = GetComponent<Image>().color;
                c.a = 1.0f - _timer / transitDuration;
                GetComponent<Image>().color = c;
            }
        }
    }
}
