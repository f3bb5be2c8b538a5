/*
 * Plays queued cinematic scenes by moving the camera this component sits on. LaunchNextCinematic
 * takes the first scene from CinematicScenes, sends each of its dialogues through SendMessage to
 * GetDialogue on this object and shows the strokes overlay. Each LateUpdate counts the active
 * scene's Length down and moves the camera along its CameraWays in order, returning camera control
 * to the parent's player_Controls when none remain; when Length reaches zero the next scene
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	[System.Serializable]
	public class CinematicScene
	{
		public DialogueInfo[] Dialogues;
		public float Length = 5f;
		public List<CameraWay> CameraWays = new List<CameraWay>();
		public bool Enabled = true;
	}

	[System.Serializable]
	public class CameraWay
	{
		public Transform LookTarget;
		public float Length = 2f;
		public Vector3 StartPosition = Vector3.zero;
		public Vector3 MovingSpeed = Vector3.zero;
		public float RotationSpeed = 0.2f;
		public bool MovingIsLocal;
	}

	public class game_CinematicSystem : MonoBehaviour
	{
		public List<CinematicScene> CinematicScenes = new List<CinematicScene>();

		public CinematicScene CurrentCinematicScene;

		Camera _camera;
		Transform _cameraTransform;

		public CameraWay CurrentCameraWay;

		GameObject _strokes;
		Transform _player;

		void Start()
		{
			_camera = GetComponent<Camera>();
			_cameraTransform = transform;
			_player = _cameraTransform.parent;
			_strokes = GameObject.Find("GUI_Strokes").gameObject;
			_strokes.SetActive(false);

			// Turned off first so the inspector-set scene never plays; the launched scene's own
			// Enabled flag then decides whether it runs.
			CurrentCinematicScene.Enabled = false;
			LaunchNextCinematic();
		}

		void LateUpdate()
		{
			SupportCurrentCinematic();
		}

		void SupportCurrentCinematic()
		{
			if (CurrentCinematicScene.Enabled)
			{
				CurrentCinematicScene.Length -= Time.deltaTime;
				MoveCinematicCamera();
				if (CurrentCinematicScene.Length <= 0)
				{
					EndCinematic();
				}
			}
		}

		void EndCinematic()
		{
			CurrentCinematicScene.Enabled = false;
			_strokes.SetActive(false);
			ChangeCameraState(true);
			LaunchNextCinematic();
		}

		void MoveCinematicCamera()
		{
			if (CurrentCinematicScene.CameraWays.Count > 0)
			{
				ChangeCameraState(false);

				CurrentCameraWay = CurrentCinematicScene.CameraWays[0];
				// A way whose Length is used up is dropped this frame, and the next way starts
				// moving on the following frame.
				if (CurrentCameraWay.Length <= 0)
				{
					CurrentCinematicScene.CameraWays.RemoveAt(0);
				}
				else
				{
					// A non-zero StartPosition is applied once and then zeroed, so it works as a
					// one-time jump.
					if (CurrentCameraWay.StartPosition != Vector3.zero)
					{
						_cameraTransform.position = CurrentCameraWay.StartPosition;
						CurrentCameraWay.StartPosition = Vector3.zero;
					}
					if (CurrentCameraWay.LookTarget != null)
					{
						_cameraTransform.rotation = Quaternion.RotateTowards(_cameraTransform.rotation, Quaternion.LookRotation(CurrentCameraWay.LookTarget.position - _cameraTransform.position), Time.deltaTime * CurrentCameraWay.RotationSpeed);
					}
					if (CurrentCameraWay.MovingIsLocal)
					{
						// Per-frame offset, not scaled by deltaTime; local mode maps x, y and z
						// onto the camera's right, up and forward axes.
						_cameraTransform.position += _cameraTransform.right * CurrentCameraWay.MovingSpeed.x + _cameraTransform.up * CurrentCameraWay.MovingSpeed.y + _cameraTransform.forward * CurrentCameraWay.MovingSpeed.z;
					}
					else
					{
						_cameraTransform.position += CurrentCameraWay.MovingSpeed;
					}
					CurrentCameraWay.Length -= Time.deltaTime;
				}
			}
			else
			{
				ChangeCameraState(true);
			}
		}

		void ChangeCameraState(bool _getControlBack)
		{
			_player.GetComponent<player_Controls>().SetCameraControl(_getControlBack);
		}

		void LaunchNextCinematic()
		{
			if (CinematicScenes.Count > 0)
			{
				CurrentCinematicScene = CinematicScenes[0];
				foreach(DialogueInfo _dialogue in CurrentCinematicScene.Dialogues)
				{
					SendMessage("GetDialogue", _dialogue);
				}
				_strokes.SetActive(true);
				CinematicScenes.RemoveAt(0);
			}
		}
	}
}
