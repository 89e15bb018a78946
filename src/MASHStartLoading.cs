/*
 * Loads SceneToLoad once, 0.2 seconds after AnimationTime, e.g. at 1.2 seconds with the default of
 * 1.
 */
using UnityEngine;

public class MASHStartLoading : MonoBehaviour
{

    public string SceneToLoad = "MainMenu";
    public float AnimationTime = 1.0f;
    void Start()
    {
        Invoke("StartLoading",AnimationTime+0.2f);
    }

    private void StartLoading()
    {
        Application.LoadLevel(SceneToLoad);
    }

    void Update()
    {


    }

}
