/*
 * Writes numbers into the Text component on this object, optionally as whole percentages.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextController : MonoBehaviour {

	[SerializeField]
	private bool percent;

	private Text text;

	void Awake(){
		text = GetComponent<Text> ();
	}

	public void SetText(float _value){
		if (percent) {
			// The cast truncates toward zero, so 0.756 becomes 75%.
			text.text = ((int)(_value*100f)).ToString () + "%";
		} else {
			text.text = _value.ToString ();
		}
	}

	public void SetText(int _value){
		if (percent) {
			// The int overload multiplies by 100, so 3 shows as 300%.
			text.text = (_value*100).ToString () + "%";
		} else {
			text.text = _value.ToString ();
		}
	}
}
