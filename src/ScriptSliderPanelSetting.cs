/*
 * Keeps a slider and a text field showing the same number and raises OnValueChanged only when the
 * value actually changes. Slider moves and finished text edits both go through makeEvent, which
 * compares against valueDirty. ChangeValueWithoutNotification updates both controls and valueDirty
 * without raising anything.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScriptSliderPanelSetting : MonoBehaviour
{

	public Slider slider;
	public TMP_InputField inputField;

	public float valueSaved;
	public float valueDirty;
	public string typeValueText = "0.##";

	public UnityEvent<float> OnValueChanged = new UnityEvent<float>();


	// Start is called before the first frame update
	void Start()
	{
		slider.onValueChanged.AddListener(ifValueInInputSliderChanged_);
		inputField.onEndEdit.AddListener(ifValueInInputFieldChanged_);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ChangeValueWithoutNotification(float value)
	{
		valueDirty = value;
		inputField.SetTextWithoutNotify(value.ToString(typeValueText));
		slider.SetValueWithoutNotify(value);
	}

	void ifValueInInputFieldChanged_(string value)
	{
		if (float.TryParse(value, out float valueF))
		{
			// Typed values are clamped to the slider's range; e.g. 1.7 on a 0–1 slider raises 1.
			// Moving the slider then raises nothing more, because valueDirty already matches.
			makeEvent(Mathf.Clamp(valueF, slider.minValue, slider.maxValue));
			slider.value = valueDirty;
		}
		else
		{
			// Unparsable text is replaced by the last accepted value.
			inputField.text = valueDirty.ToString(typeValueText);
		}
	}
	void ifValueInInputSliderChanged_(float value)
	{
		makeEvent(value);
		inputField.text = valueDirty.ToString(typeValueText);
	}

	private void makeEvent(float value)
	{
		if (value != valueDirty)
		{
			OnValueChanged.Invoke(value);
			valueDirty = value;
		}
	}


}
