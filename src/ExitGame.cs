/*
 * Quit dialog: Yes quits the application, No destroys the dialog, and the more-games button opens
 * that page with the stored flag before destroying the dialog.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public bool moreGamesPublisherPageFlag;
	// Use this for initialization
	void Start ()
    {
	
	}

    public void Yes()
    {
        Application.Quit();
        Debug.Log("Application.Quit ();");
    }

    public void No()
    {
        Destroy(this.gameObject);
    }

    public void ShowMoreGame()
    {
        MoreGameButton.OpenMoreGames(moreGamesPublisherPageFlag,"ExitGameDialog");
        Destroy(this.gameObject);
    }
}
