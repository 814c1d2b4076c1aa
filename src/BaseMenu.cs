/*
 * Switches between four menu objects. Each State method shows one menu through ShowMenu and then
 * moves the camera to match. StatePlay also starts play on GamePlayManager. StateGameOver
 * refreshes the game-over menu before its after-show step. StateRestart reloads the active scene,
 * and Start opens the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseMenu : MonoBehaviour
{
    public static BaseMenu instance;

    public bool isDebug;
    public DropCoinsMenu dropCoinsMenu;
    public GameObject mainMenu;
    public GameObject shopMenu;
    public GameObject playMenu;
    public GameOverMenu gameOverMenu;
    public SmartCamera smartCamera;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StateMain();
    }

    public void StateMain()
    {
        ShowMenu(mainMenu);
        smartCamera.ToMain();
    }

    public void StateShop()
    {
        ShowMenu(shopMenu);
        smartCamera.ToShop();
    }

    public void StatePlay()
    {
        ShowMenu(playMenu);
        smartCamera.ToPlay();
        GamePlayManager.instance.StartPlay();
    }

    /// <summary>
    /// AfterShowGameOverMenu is what the menu's show animation would call at its end.
    /// </summary>
    public void StateGameOver()
    {
        ShowMenu(gameOverMenu.gameObject);
        gameOverMenu.Refresh();
        gameOverMenu.AfterShowGameOverMenu();
    }

    public void StateRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void ShowMenu(GameObject menu)
    {
        // Each menu is compared with the argument, so at most one stays active; any other object
        // hides all four.
        mainMenu.SetActive(menu == mainMenu);
        shopMenu.SetActive(menu == shopMenu);
        playMenu.SetActive(menu == playMenu);
        gameOverMenu.gameObject.SetActive(menu == gameOverMenu.gameObject);
    }
}
