using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Credits scene timer: returns to scene 0, the menu, after creditTime seconds.
/// </summary>
public class LoadMainMenu : MonoBehaviour
{
    public float creditTime = 20f;
    private float endTime;

    // Start is called before the first frame update
    void Start()
    {
        endTime = Time.time + creditTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= endTime)
        {
            SceneManager.LoadScene(0);
        }
    }
}
