/*
 * Animates a label toward a target number: SetNumber picks a speed, and Update steps the shown
 * value by that speed each frame until it lands on the target.
 */
using UnityEngine;

public class SYDEDEXNumberGradient : MonoBehaviour {
	public float gradientVelocity = 10.0f;
	public Animation animationEffect;
	public float maxTime = 1.0f;
	
	private float _currentVelocity = 0.0f;
	private float _currentNumber = 0.0f;
	private int _number = -11;
	
	public int number{
		get{
			return _number;
		}
		set{
			SetNumber(value);
		}
	}
	
	private UILabel _label;
	
	void Start () {
		_label = GetComponent<UILabel>();
	}
	
	public void SetNumber(int num){
		if(num == _number)return;
		_number = num;
		float dif = Mathf.Abs(_currentNumber - number);
		float time = dif / gradientVelocity;
		if(time > maxTime)time = maxTime;
		// A gap of 50 at gradientVelocity 10 would take 5 seconds, so time is capped at maxTime 1
		// and speed becomes 50 per second.
		_currentVelocity = dif / time;
		
		if(animationEffect != null){
			animationEffect.Play();
		}
		
	}
	
	void Update () {
		if(number != _currentNumber){
			if(_currentNumber < number){
				_currentNumber += Time.deltaTime * _currentVelocity;
				// Clamping lands exactly on the target, so later frames skip the update.
				if(_currentNumber > number)_currentNumber = number;
			}else{
				_currentNumber -= Time.deltaTime * _currentVelocity;
				if(_currentNumber < number)_currentNumber = number;
			}
			
			_label.text = _currentNumber.ToString("0");
		}
	}
}
