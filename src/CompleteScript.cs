/*
 * Level-complete screen: on Start it marks the level complete, shows and submits Player.count,
 * pauses the game and wires the next, main and Facebook buttons; with ads on it swaps the standard
 * banner for the smart one, and each exit hides the smart banner again.
 */
using UnityEngine;

public class CompleteScript : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh pointText;
    [SerializeField]
    private tk2dButton nextButton;
    [SerializeField]
    private tk2dButton mainButton;
    [SerializeField]
    private tk2dButton facebookButton;
    [SerializeField]
    private tk2dButton twitterButton;
    [SerializeField]
    private FacebookActivity facebookActivity;
    private void Start()
    {
        GameLevel.completeStatus = true;

        this.pointText.text = Player.count.ToString();
        this.pointText.Commit();

        PluginManager.Instance.SubmitScore(Player.count);

        this.nextButton.ButtonPressedEvent += this.HandleNextButtonButtonPressedEvent;
        this.mainButton.ButtonPressedEvent += this.HandleMainButtonButtonPressedEvent;
        this.facebookButton.ButtonPressedEvent += this.HandleFacebookButtonButtonPressedEvent;

        // Freezes scaled time while the screen is up; the handlers below load a scene without
        // changing it.
        Time.timeScale = 0;

        if (PluginManager.Instance.isADS)
        {
            PluginManager.bannerViewSmart.Show();
            PluginManager.bannerView.Hide();
        }
    }

    private void HandleFacebookButtonButtonPressedEvent(tk2dButton source)
    {
        this.facebookActivity.Init();
    }

    private void HandleMainButtonButtonPressedEvent(tk2dButton source)
    {
        if (PluginManager.Instance.isADS)
        {
            PluginManager.bannerViewSmart.Hide();
        }
        Application.LoadLevel("Main Menu");
    }

    private void HandleNextButtonButtonPressedEvent(tk2dButton source)
    {
        if (PluginManager.Instance.isADS)
        {
            PluginManager.bannerViewSmart.Hide();
            // Only the path back into play restores the standard banner; the main menu path leaves
            // both hidden.
            PluginManager.bannerView.Show();
        }
        Application.LoadLevel("Game");
    }
}
