/*
 * Shows the pause overlay: Start sets the Pause state and freezes time. A button named "0" resumes
 * play and shows the HUD buttons again. Any other numbered button destroys the HUD and loads the
 * Menu scene.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour {
    public static PauseUI instance;
	void Start ()
	{
        GameState.state = GameState.States.Pause;
        Time.timeScale = 0f;

    }

    void OnDestroy()
    {
        instance = null;
    }

    public static PauseUI CreateUI(){  
        if(instance == null)
        {
            GameObject go = UIObjectInstantiator.CreateObjectUI("Prefabs/UI/Pause");
            instance = go.GetComponent<PauseUI>();
        }
        return instance;
    }

    public void OnButtonPressed(GameObject sender)
    {
        AudioController.ButtonSound ();
        int id = int.Parse(sender.name);
        if (id == 0) {
            Time.timeScale = 1f;
            GameState.state = GameState.States.Play;
            HudUI.instance.ButtonVisibility (true);
            Destroy (gameObject);
        } else {
                        // Time.timeScale persists across scene loads, so it is reset here or the
                        // menu would stay frozen.
                        Time.timeScale = 1f;
            Destroy (HudUI.instance.gameObject);
            Application.LoadLevel ("Menu");
            Destroy (gameObject);
        }
    }
}
