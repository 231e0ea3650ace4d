public class Episode_Festival_Popup : UnityEngine.MonoBehaviour
{
	// Token: 0x060006B9 RID: 1721 RVA: 0x0002CB1F File Offset: 0x0002AD1F
	public Episode_Festival_Popup()
	{
	}

	// Token: 0x060006BA RID: 1722 RVA: 0x0002CB27 File Offset: 0x0002AD27
	public void openRewardPopup()
	{
		// Forwards to mEpisodeEvent, which must be assigned in the inspector or this throws when
		// the button fires.
		this.mEpisodeEvent.festivalRewardOpenPopUp();
	}

	// Token: 0x04000654 RID: 1620
	public Episode_Event mEpisodeEvent;
}
