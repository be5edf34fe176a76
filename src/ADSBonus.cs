using UnityEngine;

public class ADSBonus : Bonus
{
	public int ADSAwardScore = 10;
	
	// What the bonus will do when the player picks it up  
	public override void OnActivateActions()
	{
		Time.timeScale = 0;
		Utils.TextModel.showText(bonusText, new Color (255,256,0), "Get points by click on ADS");
		PluginManager.Instance.ShowIntersentials(CONSTANTS.CHARTBOOST_INTERSENTIAL);
	}

	// What the bonus will do when it runs out  
	public override void OnDeactivateActions() { }
}
