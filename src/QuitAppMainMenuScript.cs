using UnityEngine;

/// <summary>
/// The main menu's own script: its Play button loads the garage.
/// </summary>
public class QuitAppMainMenuScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPlayClick()
    {
        Application.LoadLevel("Garage");
    }
}
