using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the Text on this object from a start to an end value at a given speed, with thousands
/// separators. WinUI and WinEventUI keep their own copy of this counter for their score label.
/// </summary>
public class IncreaseCountText : MonoBehaviour {

	Text m_TextLabel;
	float m_DisplayNumber;
	float m_DestinationNumber;
	float m_CountSpeed;

	void Awake()
	{
		m_TextLabel = gameObject.GetComponent<Text>();
	}

	/// <summary>
	/// Speed is in units per second; 0 stops the counter.
	/// </summary>
	public void StartCounter(int startValue, int endValue, float speed)
	{
		m_DisplayNumber = startValue;
		m_DestinationNumber = endValue;
		m_CountSpeed = speed;
	}

	void Update()
	{
		if (m_CountSpeed != 0)
		{
			m_DisplayNumber += m_CountSpeed * Time.deltaTime;
			if (m_DisplayNumber >= m_DestinationNumber)
			{
				m_DisplayNumber = m_DestinationNumber;
				m_CountSpeed = 0;
			}
			// "#,###" : 1234567 -> "1,234,567"
			m_TextLabel.text = string.Format("{0:#,###}", (int)m_DisplayNumber);
		}
	}
}
