/*
 * Shared singleton that starts NGUI tweens, with preset or caller-given ranges, and returns the
 * tweener so callers can set more options on it. Each helper calls the tween type's Begin with the
 * target value and duration, then overwrites the start value where one applies and sets the delay
 * before returning. setEventDelegate builds a callback that passes a GameObject to a named method,
 * for use as a tween's finish handler.
 */
using UnityEngine;

public class TweenScript : MonoSingleton<TweenScript> {

	//Scale Tween
	public TweenScale setTweenScaleUp(GameObject gameObject, float delay, float duration) {
		Vector3 scaleFrom = new Vector3(0,0,0);
		Vector3 scaleTo = new Vector3(1,1,1);
		TweenScale ts = TweenScale.Begin(gameObject, duration, scaleTo);
		// Setting from after Begin makes the tween start at zero scale, whatever the object's
		// current scale is.
		ts.from = scaleFrom;
		ts.delay = delay;

		return ts;
	}
	public TweenScale setTweenScaleUp2(GameObject gameObject, float delay, float duration, Vector3 scaleFrom2, Vector3 scaleTo2) {
		Vector3 scaleFrom = scaleFrom2;
		Vector3 scaleTo = scaleTo2;
		TweenScale ts = TweenScale.Begin(gameObject, duration, scaleTo);
		ts.from = scaleFrom;
		ts.delay = delay;

		return ts;
	}
	public TweenScale setTweenScaleDown(GameObject gameObject, float delay, float duration) {
		Vector3 scaleFrom = new Vector3(1,1,1);
		Vector3 scaleTo = new Vector3(0,0,0);
		TweenScale ts = TweenScale.Begin(gameObject, duration, scaleTo);
		ts.from = scaleFrom;
		ts.delay = delay;

		return ts;
	}
	public TweenScale setTweenScalePingPong(GameObject gameObject, float delay, float duration) {
		Vector3 scaleFrom = new Vector3(1,1,1);
		Vector3 scaleTo = new Vector3(1.1f,1.1f,1.1f);
		TweenScale ts = TweenScale.Begin(gameObject, duration, scaleTo);
		ts.from = scaleFrom;
		ts.delay = delay;
		// With PingPong the scale swings from 1 to 1.1 and back over and over, giving a slight
		// pulse.
		ts.style = UITweener.Style.PingPong;

		return ts;
	}

	//Position Tween
	public TweenPosition setTweenPosition(GameObject gameObject, float delay, float duration, Vector3 positionFrom, Vector3 positionTo) {
		TweenPosition tp = TweenPosition.Begin(gameObject, duration, positionTo);
		tp.from = positionFrom;
		tp.delay = delay;
		return tp;
	}
	public TweenPosition setTweenPosition(GameObject gameObject, float delay, float duration, Vector3 positionTo) {
		TweenPosition tp = TweenPosition.Begin(gameObject, duration, positionTo);
		// No from is set here, so the start stays whatever Begin assigned.
		tp.delay = delay;
		return tp;
	}

	//Rotation Tween
	public TweenRotation setTweenRotation(GameObject gameObject, float delay, float duration) {
		Vector3 playerRotationFrom = new Vector3(0,0,0);
		Vector3 playerRotationTo = new Vector3(0,0,359);
		TweenRotation tr = TweenRotation.Begin(gameObject, duration, Quaternion.Euler(playerRotationTo));
		tr.from = playerRotationFrom;
		tr.delay = delay;
		// Loop restarts each cycle at 0, which gives a continuous spin around z.
		tr.style = UITweener.Style.Loop;
		
		return tr;
	}

	//Alpha Tween
	public TweenAlpha setTweenAlpha(GameObject gameObject, float delay, float duration, float alphaFrom, float alphaTo) {
		TweenAlpha ta = TweenAlpha.Begin(gameObject, duration, alphaTo);
		ta.from = alphaFrom;
		ta.delay = delay;
		return ta;
	}

	//OnFinished
	public EventDelegate setEventDelegate(GameObject _gameObject, MonoBehaviour _target, string _action) {
		EventDelegate EventTween = new EventDelegate(_target, _action);
		//EventGo Parameter
		EventDelegate.Parameter goParameter = new EventDelegate.Parameter();
		goParameter.obj = _gameObject.gameObject; 
		goParameter.expectedType = typeof(GameObject);
		// Binds the method's first argument to the given GameObject; the named method must take at
		// least one parameter for this slot to exist.
		EventTween.parameters[0] = goParameter;
		
		return EventTween;
	}
}
