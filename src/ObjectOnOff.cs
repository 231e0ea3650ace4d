/*
 * Shows or hides its own GameObject. Hiding clears the scene manager's loading flag, advances each
 * linked prologue or episode story that is set and, when the illust flag is on, shows the in-game
 * ad banner again.
 */
using UnityEngine;

public class ObjectOnOff : MonoBehaviour {
		
		public Prologue_Event mPrologueEvent;
		public Episode_Event mEpisodeEvent;
		public bool mIllustFlag;
		public bool mAlbumSceneFlag;

		public void ObjectOn(){
			this.gameObject.SetActive(true);
		}

		public void IllustOpenEnd(){
			if(mAlbumSceneFlag){
				MonoSingleton<SceneManager>.Instance.mIsLoading = false;
			}
		}

		public void ObjectOff(){
			MonoSingleton<SceneManager>.Instance.mIsLoading = false;
			this.gameObject.SetActive(false);

			if(mPrologueEvent != null){
				mPrologueEvent.storyNext();
			}

			if(mEpisodeEvent != null){
				mEpisodeEvent.storyNext();
			}

			if(mIllustFlag){
				BecomeAdPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
			}
		}
}
