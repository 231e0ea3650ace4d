/*
 * Holds a scene's key/value data and the list of layers that Layer registers while they are
 * enabled. A back press ends the most recently added layer through its onEndLayer. When no layers
 * remain, it ends the scene by asking the scene manager for ACTION_POP.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene : EventManager {

	private Dictionary<string, object> mDatas;
	
	private List<Layer> mLayerList = new List<Layer>(); 
	
	public virtual void setDictionary(Dictionary<string, object> datas) {
		mDatas = datas;
	}
	
	public virtual void putData(string key, object value) {
		if( mDatas == null) {
			mDatas = new Dictionary<string, object>();
		}
		// Dictionary.Add throws on a duplicate key. Replacing a value needs setDictionary, which
		// swaps in the whole dictionary.
		mDatas.Add(key, value);
	}
	
	public virtual object getData (string key) {
		if( mDatas == null ) {
			return null;
		}
		
		if( mDatas.ContainsKey(key) ) {
			return mDatas[key];
		}
		return null;
	}
	
	
	public virtual void addLayer (Layer layer) {
		mLayerList.Add(layer);
	}
	
	public virtual void removeLayer (Layer layer) {
		mLayerList.Remove(layer);
	}
	
	public virtual void onBackPressed () {
		if( mLayerList.Count > 0 ) {
			// The last entry is the layer enabled most recently that is still registered.
			mLayerList[mLayerList.Count - 1].onEndLayer();
		} else {
			onEndScene();
		}
	}

	public int getLayerCount () {
		return mLayerList.Count;
	}
	
	public virtual void onEndScene () {
		MonoSingleton<SceneManager>.Instance.action(SceneManager.ACTION.ACTION_POP, null, null, 0.5f);
	}
}
