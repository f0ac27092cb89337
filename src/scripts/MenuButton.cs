using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtonScript : MonoBehaviour {

    public void OnButtonClick (string sceneName) {
        SceneManager.LoadScene(sceneName);
    }

}
