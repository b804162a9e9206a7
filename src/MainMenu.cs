using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NewGame()
    {
        // "GameScene" must be in the build's scene list.
        SceneManager.LoadScene("GameScene");
    }

    public void QuitGame()
    {
        // Has no effect when running inside the editor.
        Application.Quit();
    }
}
