/*
 * Loads the scene whose name a UI button passes on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour {

    public void OnButtonClick (string sceneName) {
        SceneManager.LoadScene(sceneName);
    }

}
