/// <summary>
/// Forwards a button call to the linked Episode_Event so that it opens its festival reward popup.
/// </summary>
public class Episode_Festival_Popup : UnityEngine.MonoBehaviour
{
	public void openRewardPopup()
	{
		this.mEpisodeEvent.festivalRewardOpenPopUp();
	}

	public Episode_Event mEpisodeEvent;
}
