/*
 * Shows queued dialogue lines one at a time in a GUI box while playing each line's voice clip on
 * this object's AudioSource. GetDialogue, reached through SendMessage, appends lines. Each Update
 * first waits out the previous line's DelayAfter, then, once the audio has stopped, displays and
 * plays the next line and removes it from the queue. The box hides when the queue is empty and the
 * audio is silent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	[System.Serializable]
	public class DialogueInfo
	{
		public string TellerName;
		public Texture TellerAvatar;
		public string TellerWords;
		public AudioClip TellerVoice;
		public float DelayAfter = 0.5f;
	}

	public class game_DialogueSystem : MonoBehaviour
	{
		public List<DialogueInfo> _dialogues;
		GameObject _dialogueBox;
		GUITexture _dialogueAvatar;
		GUIText _dialogueName;
		GUIText _dialogueText;
		float _delayAfter = 0.5f;

		void Awake()
		{
			_dialogues = new List<DialogueInfo>();
			_dialogueBox = GameObject.Find("GUI_Dialogue").gameObject;
			_dialogueAvatar = GameObject.Find("Dialogue_Avatar").GetComponent<GUITexture>();
			_dialogueName = GameObject.Find("Dialogue_Name").GetComponent<GUIText>();
			_dialogueText = GameObject.Find("Dialogue_Text").GetComponent<GUIText>();

			_dialogueBox.SetActive(false);
		}

		void Update()
		{
			PlayDialogue();
		}

		void PlayDialogue()
		{
			if (_delayAfter > 0)
			{
				_delayAfter -= Time.deltaTime;
			}
			else if (!GetComponent<AudioSource>().isPlaying && _dialogues.Count > 0)
			{
				_dialogueBox.SetActive(true);

				_dialogueAvatar.texture = _dialogues[0].TellerAvatar;
				_dialogueName.text = _dialogues[0].TellerName;
				_dialogueText.text = FixText(_dialogues[0].TellerWords);
				GetComponent<AudioSource>().clip = _dialogues[0].TellerVoice;
				_delayAfter = _dialogues[0].DelayAfter;
				GetComponent<AudioSource>().Play();
				_dialogues.RemoveAt(0);
			}
			else if (_dialogues.Count <= 0 && !GetComponent<AudioSource>().isPlaying)
			{	
				_dialogueBox.SetActive(false);
			}
		}

		/// <summary>
		/// Steps through the text every 40 characters, dropping a space found at the step. It then
		/// inserts a line break just before the step when both neighbouring characters are ordinary
		/// ones, otherwise at the step itself. The loop bound stays the original length.
		/// </summary>
		string FixText(string _text)
		{
			int stringLength = _text.Length;
			for (int i = 40; i < stringLength; i+=40)
			{
				if (_text[i] == ' ') _text = _text.Remove(i, 1);
				
				if (_text[i-1] != ' ' && _text[i-1] != '!' &&  _text[i-1] != '.' &&  _text[i-1] != '?' &&  _text[i-1] != ',' && _text[i] != ' ' && _text[i] != '!' && _text[i] != '.' && _text[i] != '?' &&  _text[i] != ',') {
					_text = _text.Insert(i-1, "\n");}
				else {_text = _text.Insert(i, "\n");}
			}
			return _text;
		}

		void GetDialogue(DialogueInfo _dialogue)
		{
			_dialogues.Add(_dialogue);
		}
	}
}
