/*
 * Loads the scene named in GameEnums.sSceneToBeLoaded on request, and does nothing when that name
 * equals string.Empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadingPage : MonoBehaviour {

	// Use this for initialization
	void Start(){
	}
	
	public void ieRequestToLoadNextScene()
	 {
        if (GameEnums.sSceneToBeLoaded == string.Empty)
            return;

        SceneManager.LoadScene(GameEnums.sSceneToBeLoaded);
	}

}
