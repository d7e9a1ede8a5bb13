/*
 * Hides itself when the loaded scene already is sceneName; on click it opens sceneName through
 * Loading.LoadScene or ChangeScene.StartChange, chosen by isLoad.
 */
using UnityEngine;

public class EnterSceneScript : MonoBehaviour
{
    public string sceneName;
    public bool isLoad = true;

    void Start()
    {
        if (Application.loadedLevelName == sceneName)
        {
            transform.localScale = Vector3.zero;
        }

    }

    public void OnClick() {
        if (isLoad)
        {
            Loading.LoadScene(sceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(sceneName, 2f);
        }
    }
}
