using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public string potato;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Warcraft()
    {
        SceneManager.LoadScene(potato);
    }

    public void Music()
    {
        Application.OpenURL("https://music.example/channel");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
