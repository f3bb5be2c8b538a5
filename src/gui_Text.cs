/*
 * Drives a GUIText message that fades in and out. Delayable messages wait Delay seconds and take
 * English or Russian text by the Language preference, with 0 meaning English. They then fade in to
 * 0.75 alpha, hold for Await seconds, fade out and destroy themselves. Non-delayable messages sit
 * at screen centre. The plain kind fades in while the Player is beyond the play bounds; the
 * DestroyedP kind flashes in after GetMessageNew and then fades out.
 */
using UnityEngine;

public class gui_Text : MonoBehaviour 
{
	[TextArea(3, 10)]
	public string RusText;
	[TextArea(3, 10)]
	public string EngText;
	public bool Delayable = true;
	public float Delay;
	public float Await = 4f;
	public bool DestroyedP;
	bool _newMessage;
	Transform _t;

	void Start()
	{
		if (!DestroyedP)
		{
			GetComponent<GUIText>().color = new Color(1, 1, 1, 0);
		}
		else
		{
			GetComponent<GUIText>().color = new Color(0.4f, 1, 0.15f, 0);
		}
		if (!Delayable)
		{
			if (PlayerPrefs.GetInt("Language") == 0)
			{
				GetComponent<GUIText>().text = EngText;
			}
			else
			{
				GetComponent<GUIText>().text = RusText;
			}
			GetComponent<GUIText>().text = GetComponent<GUIText>().text.ToUpper();
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2);
        }
        else
        {
            if (!DestroyedP)
            {
				GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
            }
			else
			{
				GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
			}
		}
		_t = GameObject.Find("Player").GetComponent<Transform>();
	}

	void Update()
	{
		if (Delayable)
		{
			Delay -= Time.deltaTime;

			// Text is only filled while empty, so a message given text beforehand keeps it.
			if (Delay <= 0 && GetComponent<GUIText>().text == string.Empty)
			{
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					GetComponent<GUIText>().text = EngText;
				}
				else
				{
					GetComponent<GUIText>().text = RusText;
				}
			}
			GetComponent<GUIText>().text = GetComponent<GUIText>().text.ToUpper();
			if (Delay <= 0) {
				Await -= Time.deltaTime;
				if (Await <= 0) {
					// Fading out takes 0.0025 alpha a frame, so from 0.75 it needs 300 frames.
					GetComponent<GUIText>().color -= new Color(0, 0, 0, 0.0025f);
					if (GetComponent<GUIText>().color.a <= 0) 
					{
						Destroy(gameObject);
					}
				} 
				else
				{
					if (GetComponent<GUIText>().color.a < 0.75f) 
					{
						GetComponent<GUIText>().color += new Color(0, 0, 0, 0.01f);
					}
				}
			}
		} 
		else 
		{
			if (!DestroyedP)
			{
				if (_t != null)
				{
					// Bounds are more than 680 from the origin on x or z, or above 140 on y.
					if (_t.position.x > 680 || _t.position.z > 680 || _t.position.x < -680 || _t.position.z < -680 || _t.position.y > 140)
					{
						if (GetComponent<GUIText>().color.a < 0.75f) 
						{
							GetComponent<GUIText>().color += new Color(0, 0, 0, 0.01f);
						}
					}
					else
					{
						if (GetComponent<GUIText>().color.a > 0) 
						{
							GetComponent<GUIText>().color -= new Color(0, 0, 0, 0.01f);
						}
					}
				}
			}
			else
			{
				if (_newMessage)
				{
					if (GetComponent<GUIText>().color.a < 0.75f) 
					{
						// Rises faster, at 0.05 a frame, so 0.75 is reached in about 15 frames;
						// then _newMessage clears and the 0.01 fade-out takes over.
						GetComponent<GUIText>().color += new Color(0, 0, 0, 0.05f);
					}
					else
					{
						_newMessage = false;
					}
				}
				else
				{
					if (GetComponent<GUIText>().color.a > 0) 
					{
						GetComponent<GUIText>().color -= new Color(0, 0, 0, 0.01f);
					}
				}
			}
		}

	}

	/// <summary>
	/// Called by MissionDestroyEnemies through SendMessage, which ignores access level.
	/// </summary>
	void GetMessageNew()
	{
		_newMessage = true;
	}

}
